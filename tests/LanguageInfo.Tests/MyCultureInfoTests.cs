/*
 * Tests MyCultureInfo with xUnit. Culture lookups run under a thread culture that InCulture sets
 * and then restores, and table lookups read a temporary file written by Table. The machine queries
 * are compared with the same /sys/class/dmi/id files that the System.Management stub reads, so
 * these tests expect a Unix machine.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LanguageInfo.Tests
{
    public class MyCultureInfoTests
    {
        private static void InCulture(string name, Action test)
        {
            CultureInfo old = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo(name);
            try
            {
                test();
            }
            finally
            {
                // Restoring in finally means a failed assertion does not leave the thread in this
                // test's culture.
                Thread.CurrentThread.CurrentCulture = old;
            }
        }

        private static string Table(string text, string ReturnStr)
        {
            // GetTempFileName creates an empty file with a unique name. The finally deletes it
            // even when Table2CultureInfo throws, as in
            // Table2CultureInfoThrowsForAnInvalidReturnStr.
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, text);
                return MyCultureInfo.Table2CultureInfo(path, ReturnStr).Name;
            }
            finally
            {
                File.Delete(path);
            }
        }

        // What the machine tells of itself, or "" where it has no DMI.
        private static string Dmi(string fileName)
        {
            string path = Path.Combine("/sys/class/dmi/id", fileName);
            // TrimEnd drops the newline that ends each sysfs DMI file; "" stands for a machine
            // without the file, where the stub returns no instance.
            return File.Exists(path) ? File.ReadAllText(path).TrimEnd('\n') : "";
        }

        /// <summary>
        /// The tests read this as a count line, 2, followed by pairs of a parent culture name and
        /// the culture it maps to.
        /// </summary>
        private const string ZhEnTable = "2\r\nzh-CHT\r\nzh-TW\r\nEN\r\nen-GB\r\n";

        [Fact]
        public void GetCultureInfoReturnsTheParentOfTheCurrentCulture()
        {
            InCulture("zh-TW", () => Assert.Equal("zh-CHT", MyCultureInfo.GetCultureInfo().Name));
        }

        [Fact]
        public void GetAnyCultureInfoFallsBackToEnUs()
        {
            Assert.Equal("ja-JP", MyCultureInfo.GetAnyCultureInfo("ja-JP").Name);
            Assert.Equal("en-US", MyCultureInfo.GetAnyCultureInfo("not a culture").Name);
            Assert.Equal("en-US", MyCultureInfo.GetAnyCultureInfo(null).Name);
        }

        [Fact]
        public void Table2CultureInfoMapsTheParentNameIgnoringCase()
        {
            // zh-TW has the parent zh-CHT, so the first pair gives zh-TW.
            InCulture("zh-TW", () => Assert.Equal("zh-TW", Table(ZhEnTable, "fr-FR")));
            // A table saved with a UTF-8 byte order mark.
            InCulture("zh-TW", () => Assert.Equal("zh-TW", Table("\uFEFF" + ZhEnTable, "fr-FR")));
            // en-US has the parent en, which matches EN only when case is ignored, giving en-GB.
            InCulture("en-US", () => Assert.Equal("en-GB", Table(ZhEnTable, "fr-FR")));
        }

        [Fact]
        public void Table2CultureInfoGivesReturnStrWhenNothingMaps()
        {
            InCulture("zh-TW", () =>
            {
                // A path made from a fresh GUID names no file, so the result is ReturnStr.
                Assert.Equal("fr-FR", MyCultureInfo.Table2CultureInfo(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), "fr-FR").Name);
                // The expected result for a count that is not a number, and for a table that ends
                // before the pairs it counts, is ReturnStr.
                Assert.Equal("fr-FR", Table("x\r\nzh-CHT\r\nzh-TW\r\n", "fr-FR"));
                Assert.Equal("fr-FR", Table("2\r\nzh-CHT\r\nzh-TW", "fr-FR"));
            });
            // The parent of ja-JP is ja, which is in neither pair.
            InCulture("ja-JP", () => Assert.Equal("fr-FR", Table(ZhEnTable, "fr-FR")));
        }

        [Fact]
        public void Table2CultureInfoThrowsForAnInvalidReturnStr()
        {
            // Nothing maps for ja-JP, so ReturnStr is used. CultureNotFoundException derives from
            // ArgumentException, which ThrowsAny accepts.
            InCulture("ja-JP", () => Assert.ThrowsAny<ArgumentException>(() => Table(ZhEnTable, "not a culture")));
        }

        [Fact]
        public void OsTypeVersionIsEmptyOffWindows()
        {
            // Asserting Unix makes this test fail on Windows instead of checking the wrong
            // expectation.
            Assert.Equal(PlatformID.Unix, Environment.OSVersion.Platform);
            Assert.Equal("", MyCultureInfo.OsTypeVersion());
        }

        [Fact]
        public void DetectOs3264GivesTheAddressWidth()
        {
            // The stub derives AddressWidth from Is64BitOperatingSystem, so this compares the two.
            Assert.Equal(Environment.Is64BitOperatingSystem ? "64" : "32", MyCultureInfo.DetectOs3264());
        }

        [Fact]
        public void GetSystemModelNameGivesTheProductName()
        {
            Assert.Equal(Dmi("product_name"), MyCultureInfo.GetSystemModelName());
        }

        [Fact]
        public void GetManufacturerGivesTheBoardVendorTrimmed()
        {
            Assert.Equal(Dmi("board_vendor").Trim(), MyCultureInfo.GetManufacturer());
        }

        [Fact]
        public void ManufacturerCheckClosesTheFormsOfAnotherBoardMaker()
        {
            using (Form form = new Form())
            {
                // Showing the form makes it visible, so afterwards Visible is false only if
                // ManufacturerCheck closed it. That is expected exactly when the trimmed,
                // lower-cased board vendor differs from the name the test compares it with.
                form.Show();
                MyCultureInfo.ManufacturerCheck();
                Assert.Equal(Dmi("board_vendor").Trim().ToLower() != "gigabyte", !form.Visible);
            }
        }
    }
}
