/*
 * Reports culture and machine details for choosing a display language: the thread's parent
 * culture, the processor address width, the computer model, the board maker and an
 * operating-system label. The width, model and board maker are read through WMI queries.
 * Table2CultureInfo chooses a culture from a text table file by passing it through a chain of
 * helpers. LoadFileToString reads and decodes the file, ReadText splits it on CRLF, and
 * Array1ToArrayX folds the lines into rows whose width is given by the first line. Each helper in
 * that chain swallows its errors and returns null, so a missing or malformed table ends in the
 * caller's default culture.
 */
using System;
using System.Text;
using System.IO;
using System.Globalization;
using System.Management;
using System.Threading;

namespace LanguageInfo
{
    /// <summary>
    /// MyCultureInfo 負責對應目前CultureInfo的語系顯示相關資訊。
    /// </summary>
    public class MyCultureInfo
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated; all members are static.
        /// </summary>
        private MyCultureInfo()
        {
        }

        public static CultureInfo GetCultureInfo()
        {
            // The parent is returned rather than the culture itself, so a specific culture such as
            // en-US yields the neutral culture en; Table2CultureInfo matches table keys against
            // this parent name.
            return Thread.CurrentThread.CurrentCulture.Parent;
        }

        //32,64
        public static string DetectOs3264()
        {
            ConnectionOptions oConn = new ConnectionOptions();
            // The query runs in the local machine's WMI scope with default connection options.
            ManagementScope oMs = new ManagementScope("\\\\localhost", oConn);
            // using 64 bit hardware this class will retrun 64
            // running this code in Virtual PC will also return 
            // the true state of the underlying 32/64 bit hardware.
            ObjectQuery oQuery = new ObjectQuery("select AddressWidth from Win32_Processor");

            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher(oMs, oQuery);
            ManagementObjectCollection moReturn = moSearcher.Get();
            string addressWidth = null;

            // With several processors only the last one's width is kept; if the query yields
            // nothing, null is returned.
            foreach (ManagementObject mo in moReturn)
            {
                addressWidth = mo["AddressWidth"].ToString();
            }
            return addressWidth;
        }
        //get computer model
        public static string GetSystemModelName()
        {
            string modelName = "";
            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("Select * FROM Win32_ComputerSystem");
            // The last Win32_ComputerSystem instance's model is kept; an empty string comes back
            // if the query yields nothing.
            foreach (ManagementObject mo in moSearcher.Get())
            {
                modelName = mo["Model"].ToString();
            }
            return modelName;
        }
        //Check OS Type
        public static string OsTypeVersion()
        {
            string OSName = "";
            OperatingSystem OS = Environment.OSVersion;

            // Any platform or version not matched below leaves OSName empty, so callers get an
            // empty string rather than an exception.
            switch (OS.Platform)
            {
                case PlatformID.Win32Windows:
                    switch (OS.Version.Minor)
                    {
                        case 0:
                            OSName = "Win95";
                            break;

                        case 10:
                            if (OS.Version.Revision.ToString() == "2222A")
                            {
                                OSName = "Win98SE";
                            }
                            else
                            {
                                OSName = "Win98";
                            }
                            break;

                        case 90:
                            OSName = "WinMe";
                            break;
                    }
                    break;

                case PlatformID.Win32NT:
                    switch (OS.Version.Major)
                    {
                        case 3:
                            OSName = "WinNt351";
                            break;

                        case 4:
                            OSName = "WinNt40";
                            break;

                        case 5:
                            // Major version 5 is split by minor versions 0, 1 and 2; any other
                            // minor leaves the name empty.
                            if (OS.Version.Minor == 0)
                            {
                                OSName = "Win2000";
                            }
                            if (OS.Version.Minor == 1)
                            {
                                OSName = "WinXP";
                            }
                            if (OS.Version.Minor == 2)
                            {
                                OSName = "Win2003";
                            }

                            break; 

                        case 6:
                            // Every minor version under major 6 is reported as Vista.
                            OSName = "Vista";
                            break;
                    }
                    break;

                default:
                    break;
            }
            return OSName;
        }

        //get Manufacture
        public static string GetManufacturer()
        {
            string ManufacturerName = "";
            ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("Select * FROM Win32_BaseBoard");
            foreach (ManagementObject mo in moSearcher.Get())
            {
                ManufacturerName = mo["Manufacturer"].ToString();
            }
            // Surrounding whitespace is trimmed so padding in the WMI value does not upset the
            // comparison in ManufacturerCheck.
            return ManufacturerName.Trim();
        }

        //Manufacturer check GIGABYTE
        public static void ManufacturerCheck()
        {
            String TmpStr = GetManufacturer().ToLower();
            // Both sides are lowercased, so case is ignored; any other board maker, including an
            // empty name, leads to Application.Exit for the Windows Forms application.
            if (TmpStr != "GIGABYTE".ToLower())
            {
                System.Windows.Forms.Application.Exit();
            }
        }

        /// <summary>
        /// 依照CultureString參數來轉成CultureInfo物件。
        /// </summary>
        /// <param name="CultureString">CultureString參數需為完整差異化字尾，例如zh-TW,en-US。</param>
        /// <returns>轉換為CultureInfo物件。</returns>
        public static CultureInfo GetAnyCultureInfo(string CultureString)
        {
            // Any exception while building the culture, such as an unknown name, falls back to
            // en-US.
            try
            {
                return new CultureInfo(CultureString);
            }
            catch
            {
                return new CultureInfo("en-US");
            }
        }

        /// <summary>
        /// 依照TableFilePath做對應，通常透過CultureInfo語系對應轉換，如WinXp zh-TW,TW。
        /// </summary>
        /// <param name="TableFilePath">TableFilePath是對應的檔案路徑。</param>
        /// <param name="ReturnStr">若是找不到對應，ReturnStr要傳回預設的語系。</param>
        /// <returns>CultureInfo或ReturnStr預設的語系。</returns>
        public static CultureInfo Table2CultureInfo(string TableFilePath, string ReturnStr)
        {
            // Errors anywhere in reading or parsing the table are swallowed and fall through to
            // the ReturnStr culture at the end.
            try
            {
                FileInfo fileData = new FileInfo(TableFilePath);
                if (!fileData.Exists)
                {
                    return new CultureInfo(ReturnStr);
                }

                CultureInfo ci = GetCultureInfo();
                // Column 0 of each row is the parent-culture name to match and column 1 the
                // culture to return; a null table from the helpers throws here and is caught.
                string[,] Table = Array1ToArrayX(LoadFileToString(TableFilePath));
                for (int i = 0; i < Table.Length / Table.Rank; i++)
                {
                    // Names compare case-insensitively, and the first matching row wins.
                    if (Table[i, 0].ToLower() == ci.Name.ToLower())
                    {
                        return new CultureInfo(Table[i, 1]);
                    }
                }
            }
            catch
            {
            }
            return new CultureInfo(ReturnStr);
        }

        /// <summary>
        /// 依照檔案名稱，COPY到傳回的字串陣列中。
        /// </summary>
        /// <param name="FileName">指定要複製的檔案名稱。</param>
        /// <returns>傳回的資料為字串陣列。</returns>
        private static string[] LoadFileToString(string FileName)
        {
            try
            {
                FileInfo fileData = new FileInfo(FileName);
                if (!fileData.Exists)
                {
                    // A null result here makes Array1ToArrayX fail and return null as well.
                    return null;
                }

                FileStream fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // The whole file is read as one block and decoded as UTF-8, its byte order mark
                // dropped, before it is split on CRLF.
                string[] rStr = ReadText(Encoding.UTF8.GetString(br.ReadBytes((int)fileData.Length)).TrimStart('\uFEFF'));

                fs.Close();
                return rStr;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 將一維陣列資料轉成兩維陣列。
        /// </summary>
        /// <returns>傳回字串兩維陣列資料。</returns>
        private static string[,] Array1ToArrayX(string[] strLines)
        {
            try
            {
                int FCount = int.Parse(strLines[0]);
                int strFirst = 1;
                string[,] strArray = new string[(strLines.Length - 1) / FCount, FCount];
                for (int i1 = 0; i1 < (strLines.Length - 1) / FCount; i1++)
                {
                    for (int j1 = 0; j1 < FCount; j1++)
                    {
                        strArray[i1, j1] = strLines[strFirst++];
                    }
                }
                return strArray;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 檢查檔案是否有分行，用來計算字串陣列大小。
        /// </summary>
        /// <param name="str">傳入的原始文字資料。</param>
        /// <returns>依分行切開後的字串陣列。</returns>
        private static string[] ReadText(string str)
        {
            int ArrayCnt = 0;
            int strFirst = 0;
            int strLen = str.Length;

            // This first pass counts CRLF pairs to size the result. Text after the last CRLF is
            // not counted, so a final line is returned only if it ends with CRLF.
            while (strFirst < strLen)
            {
                strFirst = str.IndexOf("\r\n", strFirst, str.Length - strFirst);
                if (strFirst >= 0)
                {
                    ArrayCnt++;
                    strFirst = strFirst + 2;
                }
                else
                {
                    break;
                }
            }
            strFirst = 0;
            string[] strR = new string[ArrayCnt];
            for (int i = 0; i < ArrayCnt; i++)
            {

                if (str.IndexOfAny("\r\n".ToCharArray(), strFirst) > strFirst)
                {
                    int intEndL = str.IndexOf("\r\n", strFirst, str.Length - strFirst);
                    strR[i] = str.Substring(strFirst, intEndL - strFirst);
                }
                else
                {
                    strR[i] = "";
                }
                // Stepping two characters past the CRLF moves strFirst to the start of the next
                // line; the count from the first pass means a CRLF still lies ahead on each
                // iteration.
                strFirst = str.IndexOf("\r\n", strFirst, str.Length - strFirst);
                strFirst = strFirst + 2;
            }
            return strR;
        }
    }
}
