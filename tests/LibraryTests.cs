/*
 * Exercises the shared libraries directly, without the measuring screens: email settings are
 * parsed, stored, parsed again and sent to a local SMTP listener, AES and the hashes are
 * round-tripped, the device and address tables are serialized, the storage folders and file
 * helpers are used under a temporary root, and the installer's config merge is run. Each test
 * builds its own input, either an XML document or a folder under TestApp.Dir, and asserts on what
 * comes back. The storage test changes the static FileUtilsContext folders and puts them back in a
 * finally block, so later tests see the original folders. Install uses a new folder on each call,
 * so merges never see each other's files.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using EmailUtilsMy;
using serializeUtils_lib;
using storageUtils;
using updateConfigFile;
using Xunit;
using Aes = SecurityLib_AES.CryptoUtils;

namespace tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Builds a measures document with one enabled and filled emailInfo element; the port
        /// points the sender at a TestSmtp listener, and the recipient can be swapped to feed an
        /// invalid address.
        /// </summary>
        static XmlDocument EmailDoc(int port, string recipient = "office@example.org")
        {
            XmlDocument doc = new XmlDocument();
            // Values are joined straight into the XML text, so a recipient holding quotes or angle
            // brackets would make LoadXml fail; the tests pass only plain strings.
            doc.LoadXml("<measures><emailInfo enabled=\"1\" filled=\"1\"><senderInfo smtp=\"127.0.0.1\" port=\"" + port + "\" senderAddress=\"reader@example.org\" login=\"reader\" pass=\"secret\">"
                + "<recipient recipientAddress=\"" + recipient + "\" fileName=\"odecty\" subject=\"Odecty\">Body text</recipient></senderInfo></emailInfo></measures>");
            return doc;
        }

        [Fact]
        public void EmailInfoIsParsedStoredAndSentWithTheZip()
        {
            // A fresh listener whose Data stays null until a message arrives; its Port goes into
            // the document so that sendEmail talks to it.
            TestSmtp smtp = new TestSmtp();
            DestinationEmailInfo info = EmailInfoXML.parseEmailInfoElm(EmailDoc(smtp.Port), null);
            Assert.True(info.Active && info.Filled);
            // Storing into a document that has only a measures root, then parsing that document,
            // checks that storeEmailInfoElm writes everything parseEmailInfoElm needs, including
            // the recipient and the port.
            XmlDocument stored = new XmlDocument();
            stored.AppendChild(stored.CreateElement("measures"));
            EmailInfoXML.storeEmailInfoElm(info, stored, stored.DocumentElement);
            DestinationEmailInfo again = EmailInfoXML.parseEmailInfoElm(stored, null);
            Assert.Equal("office@example.org", EmailSend.getRecipientEmailAddressValue(again));
            Assert.Equal(smtp.Port, again.Port);

            // The attachment name is expected to start with the recipient's fileName attribute
            // plus an underscore, and the passed bytes are expected to appear in the message in
            // encoded form.
            Assert.True(EmailSend.Instance.sendEmail(info, new byte[] { 80, 75, 5, 6 }));
            // The message can reach the listener after sendEmail returns, so the test pumps
            // messages for up to 5000 ms until Data is set; a timeout fails the assertion.
            Assert.True(TestApp.Pump(() => smtp.Data != null, 5000));
            Assert.Contains("filename=odecty_", smtp.Data);
            Assert.Contains("UEsFBg==", smtp.Data);

            // A new listener is needed because the first one already holds the previous message in
            // Data.
            smtp = new TestSmtp();
            Assert.True(EmailSend.Instance.sendTestEmail(EmailInfoXML.parseEmailInfoElm(EmailDoc(smtp.Port), null)));
            // The test email's subject is the recipient's subject attribute with " - test email"
            // appended.
            Assert.Contains("Subject: Odecty - test email", smtp.Data);
            // The overload that takes only the bytes is expected to return false here rather than
            // throw.
            Assert.False(EmailSend.Instance.sendEmail(new byte[] { 80, 75, 5, 6 }));
        }

        [Fact]
        public void WrongAddressesGiveNullAndFalse()
        {
            // An invalid recipient still parses without an exception but leaves RecipientMA null;
            // nothing listens on port 2525, and nothing connects to it.
            DestinationEmailInfo info = EmailInfoXML.parseEmailInfoElm(EmailDoc(2525, "no address"), null);
            Assert.Null(info.RecipientMA);
            Assert.False(EmailSend.testValidEmailAddress("no address"));
            // A malformed sender is rejected with false, and afterwards the sender getter returns
            // null.
            Assert.False(EmailSend.setSenderEmailAddress(info, "@@"));
            Assert.Null(EmailSend.getSenderEmailAddressValue(info));
        }

        [Fact]
        public void AesRoundTripsAndHashes()
        {
            // The key is the MD5 digest of the password text, so "abc" and "abd" give unrelated
            // keys for the same encrypt and decrypt calls.
            byte[] key = Aes.getMD5Hash("abc");
            // Fixed hex digests pin both the hash algorithm and the step that turns the text into
            // bytes.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", BitConverter.ToString(key).Replace("-", "").ToLower());
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", BitConverter.ToString(Aes.getSHA1Hash("abc")).Replace("-", "").ToLower());
            byte[] encrypted = Aes.encryptAES("<measure_list/>", key);
            // Only the first 15 bytes are compared, which is the UTF-8 length of the plaintext, to
            // show that the ciphertext does not start with it.
            Assert.NotEqual(Encoding.UTF8.GetBytes("<measure_list/>"), encrypted.Take(15).ToArray());
            Assert.Equal("<measure_list/>", Aes.decryptAES(encrypted, key));
            // Only the first three bytes are compared, so the test does not depend on how many
            // bytes decryptAES_raw returns.
            Assert.Equal(new byte[] { 1, 2, 3 }, Aes.decryptAES_raw(Aes.encryptAES_raw(new byte[] { 1, 2, 3 }, key), key).Take(3).ToArray());
            // A wrong key must not give back the plaintext; the test expects decryptAES to return
            // some string here rather than throw.
            Assert.NotEqual("<measure_list/>", Aes.decryptAES(encrypted, Aes.getMD5Hash("abd")));
        }

        [Fact]
        public void SerializeDataObjectRoundTrips()
        {
            // The second table uses an int key, and the lookup with 0 below works only if the key
            // is still a boxed int after the round trip, not a string.
            SerializeDataObject back = SerializeMethods.deserializeFromBytes(SerializeMethods.serializeToBytes(
                new SerializeDataObject(new Hashtable { { "10000001", "RED4WM010" } }, new Hashtable { { 0, "Lipova 12" } })));
            Assert.Equal("RED4WM010", back.HtDO["10000001"]);
            Assert.Equal("Lipova 12", back.HtAMO[0]);
        }

        [Fact]
        public void StorageMakesTheFoldersLogsAndStoresFiles()
        {
            // Both static folders are saved here so that the finally block can restore them.
            string data = FileUtilsContext.CurrentDataFolder, working = FileUtilsContext.CurrentWorkingFolder;
            string root = Path.Combine(TestApp.Dir, "storage");
            try
            {
                // Both folders point at one temporary root, so every path that
                // prepareCompleteStructure derives lands under it.
                FileUtilsContext.CurrentDataFolder = FileUtilsContext.CurrentWorkingFolder = root;
                FileUtilsLib.prepareCompleteStructure();
                Assert.True(Directory.Exists(Path.Combine(root, "measureApp", "data", "measures", "trash")));
                Assert.True(Directory.Exists(FileUtilsContext.MeasureDataMeasuresExport_NEW));
                FileUtilsLib.logMeasureApp("first line");
                // Carriage returns are stripped so the check holds with either line ending; each
                // logged line must end with a newline.
                Assert.EndsWith("first line\n", File.ReadAllText(FileUtilsLib.prepareLogFileInfo("log_measure").FullName).Replace("\r", ""));
                FileInfo text = new FileInfo(Path.Combine(root, "a.txt"));
                // A new file gets "abc" and the append adds "def", giving "abcdef" when read back.
                Assert.True(FileUtilsLib.storeStringNewFile(text, "abc"));
                Assert.True(FileUtilsLib.storeStringAppendFile(text, "def"));
                Assert.Equal("abcdef", FileUtilsLib.loadString(text));
                FileInfo bytes = new FileInfo(Path.Combine(root, "b.bin"));
                // The bytes 0 and 255 check that both ends of the byte range are stored unaltered.
                Assert.True(FileUtilsLib.storeBytes(bytes, new byte[] { 0, 255 }));
                Assert.Equal(new byte[] { 0, 255 }, FileUtilsLib.loadBytes(bytes));
                // Two imports are joined with no separator, and loadImportedData(null) reads back
                // "a;b;"; the using block closes the reader.
                Assert.True(FileUtilsLib.addToImport("a;"));
                Assert.True(FileUtilsLib.addToImport("b;"));
                using (StreamReader imported = FileUtilsLib.loadImportedData(null))
                {
                    Assert.Equal("a;b;", imported.ReadToEnd());
                }

                // An exe path inside a folder named vipa makes that folder the working folder,
                // while the same exe in any other folder falls back to PersonalFolder.
                FileUtilsLib.setWorkingHomeDir(Path.Combine(root, "vipa", "app2.exe"));
                Assert.Equal(Path.Combine(root, "vipa"), FileUtilsContext.CurrentWorkingFolder);
                FileUtilsLib.setWorkingHomeDir(Path.Combine(root, "other", "app2.exe"));
                Assert.Equal(FileUtilsContext.PersonalFolder, FileUtilsContext.CurrentWorkingFolder);
            }
            finally
            {
                FileUtilsContext.CurrentDataFolder = data;
                FileUtilsContext.CurrentWorkingFolder = working;
            }
        }

        /// <summary>Runs the installer as installutil does, on an installed folder and its parent.</summary>
        static string Install(string shipped, string existing)
        {
            // The layout is parent/app: app holds the shipped config and parent holds the existing
            // one, and the installer finds both from assemblyPath.
            string parent = Path.Combine(TestApp.Dir, "install" + Guid.NewGuid().ToString("N"));
            string installed = Directory.CreateDirectory(Path.Combine(parent, "app")).FullName;
            File.WriteAllText(Path.Combine(installed, "measureAppCfg.xml"), shipped);
            // A null existing config means the parent has no file, as on a first install.
            if (existing != null)
            {
                File.WriteAllText(Path.Combine(parent, "measureAppCfg.xml"), existing);
            }
            UpdateConfigFile installer = new UpdateConfigFile();
            // The installer reads assemblyPath from its Context parameters, set here as
            // installutil would set them.
            installer.Context = new InstallContext();
            installer.Context.Parameters["assemblyPath"] = Path.Combine(installed, "updateConfigFile.dll");
            installer.Install(new Hashtable());
            // The parent's file after Install is the merge result.
            return File.ReadAllText(Path.Combine(parent, "measureAppCfg.xml"));
        }

        [Fact]
        public void ConfigMergeKeepsPreservedValuesOfAnOlderVersionOnly()
        {
            // The shipped 2.0 config marks commPort with pv="1", leaves timeoutCommAdapter
            // unmarked and adds shortCmdOn, which the existing file lacks.
            const string shipped = "<appConfig version=\"2.0\"><commPort pv=\"1\">com0</commPort><timeoutCommAdapter>1A</timeoutCommAdapter><shortCmdOn>1</shortCmdOn></appConfig>";
            // Against an older 1.0 file, the marked commPort keeps /dev/ttyS3, the unmarked
            // timeoutCommAdapter takes the shipped 1A instead of 2B, and shortCmdOn is added.
            string merged = Install(shipped, "<appConfig version=\"1.0\"><commPort pv=\"1\">/dev/ttyS3</commPort><timeoutCommAdapter>2B</timeoutCommAdapter></appConfig>");
            Assert.Contains("<commPort pv=\"1\">/dev/ttyS3</commPort>", merged);
            Assert.Contains("<timeoutCommAdapter>1A</timeoutCommAdapter>", merged);
            Assert.Contains("<shortCmdOn>1</shortCmdOn>", merged);

            const string newer = "<appConfig version=\"3.0\"><commPort pv=\"1\">/dev/ttyS3</commPort></appConfig>";
            // An existing file with a newer version (3.0) is left byte for byte, and with no
            // existing file the shipped one is copied as is.
            Assert.Equal(newer, Install(shipped, newer));
            Assert.Equal(shipped, Install(shipped, null));
        }
    }
}
