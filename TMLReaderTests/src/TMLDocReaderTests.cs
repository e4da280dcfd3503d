/*
 * Checks that TMLDocReader turns TML invoice files into the expected header, party, bank, totals
 * and position objects, and compares every value as the exact text the reader returns. MSTest
 * copies each example file named in a DeploymentItem attribute into the deployment directory, and
 * TestFilePath resolves file names against that directory through the TestContext that the
 * framework assigns. Before every test, MyTestInitialize reads Beispiel-LV_Rechnung.tml into
 * _BeispielLVRechnungDocReader when that file is present. Most position tests then query its
 * LVPosList by Art code. The whole-document tests build and read their own readers, and the crash
 * test overwrites the shared field with a reader for D749.tml.
 */
using System;
using System.Text;
using System.Linq;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TMLReader;
using System.IO;

namespace TMLReaderTests
{
    /// <summary>
    /// MSTest creates a new instance of this class for each test method, so
    /// _BeispielLVRechnungDocReader starts as null in every test and MyTestInitialize reads the
    /// file again each time.
    /// </summary>
    [TestClass]
    public class TMLDocReaderTests
    {
        /// <summary>
        /// Left empty because TestContext is assigned only after construction, so any setup that
        /// needs file paths has to happen in MyTestInitialize.
        /// </summary>
        public TMLDocReaderTests()
        {
        }

        /// <summary>
        ///Gets or sets the test context which provides
        ///information about and functionality for the current test run.
        ///</summary>
        public TestContext TestContext
        {
            get
            {
                return testContextInstance;
            }
            set
            {
                testContextInstance = value;
            }
        }
        /// <summary>
        /// Backing field for TestContext, which the framework sets before MyTestInitialize runs;
        /// TestFilePath reads DeploymentDirectory from it.
        /// </summary>
        private TestContext testContextInstance;
        /// <summary>
        /// Reader for the deployed sample LV invoice, filled by MyTestInitialize and read by most
        /// position tests; ReadTMLFile_Crash_NoCrash replaces it with a reader for another file.
        /// </summary>
        private TMLReader.TMLDocReader _BeispielLVRechnungDocReader;

        /// <summary>
        /// Runs before each test method, so every test that uses the shared field gets a freshly
        /// read document.
        /// </summary>
        [TestInitialize()]
        public void MyTestInitialize()
        {
            if (_BeispielLVRechnungDocReader == null)
            {
                // Resolves the sample file in the deployment directory, which holds only files
                // that a DeploymentItem attribute copied there.
                var filePath = TestFilePath("Beispiel-LV_Rechnung.tml");
                // When the file is absent, setup does nothing and the field stays null, so tests
                // that deploy other files still run. A test that then uses the field fails with a
                // NullReferenceException instead of an assertion message.
                if (File.Exists(filePath))
                {
                    _BeispielLVRechnungDocReader = new TMLDocReader(filePath);
                    // ReadTMLFile reports success as a bool; a false result throws here, which
                    // fails the test during setup instead of letting it assert on a partly filled
                    // reader.
                    if (!_BeispielLVRechnungDocReader.ReadTMLFile())
                    {
                        throw new Exception(string.Format("Datei {0} konnte nicht gelesen werden.", filePath));
                    }
                }
            }
        }

        private string TestFilePath(string fileName)
        {
            // Path.Combine joins the deployment directory and the bare file name, for example
            // DeploymentDirectory plus "D749.tml".
            return Path.Combine(TestContext.DeploymentDirectory, fileName);
        }


        /// <summary>
        /// Prüfen, ob es den Absturz nicht mehr gibt.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\D749.tml")]
        public void ReadTMLFile_Crash_NoCrash()
        {
            var filePath = TestFilePath("D749.tml");
            // The path is passed as the failure message, so a missing deployment shows the
            // location that was checked.
            Assert.IsTrue(File.Exists(filePath), filePath);
            // Reuses the shared field, which replaces the reader that setup may have built for the
            // sample invoice.
            _BeispielLVRechnungDocReader = new TMLDocReader(filePath);
            // The return value is ignored because this test only needs the call to finish
            // without throwing. The count and the Menge below check the result.
            _BeispielLVRechnungDocReader.ReadTMLFile();

            // Position count expected from this file; 26 is also the count of the sample LV
            // invoice, but the two files are checked independently.
            Assert.AreEqual(26, _BeispielLVRechnungDocReader.LVPosList.Count);
            // Menge stands directly after the skipped type="0" element.
            Assert.AreEqual("1,000", _BeispielLVRechnungDocReader.LVPosList[1].Menge);
        }

        /// <summary>
        /// Prüfen ob die Anzahl der Positionen korrekt gezählt wird.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPos_CountOfLVPos()
        {
            // Counts every position in the sample invoice, including the leading VR entry checked
            // in ReadTMLFile_LVPosList_FirstItemIsVR.
            Assert.AreEqual(26, _BeispielLVRechnungDocReader.LVPosList.Count);
        }

        /// <summary>
        /// Prüfen ob die Anzahl der Neben Gruppen-Positionen ('NG') korrekt gezählt wird.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtNGCount()
        {
            int anzahl = 3;
            // Art is compared with ==, which is ordinal and case-sensitive, so a position coded
            // "ng" would not be counted here.
            Assert.AreEqual(anzahl, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "NG").Count());
        }

        /// <summary>
        /// Prüfen ob die Anzahl der Neben-Positionen ('N') korrekt gezählt wird.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtNCount()
        {
            int anzahl = 2;
            Assert.AreEqual(anzahl, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "N").Count());
        }

        /// <summary>
        /// Prüfen ob die Anzahl der Anhang-Positionen ('A') korrekt gezählt wird.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtACount()
        {
            int anzahl = 4;
            Assert.AreEqual(anzahl, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "A").Count());
        }

        /// <summary>
        /// Prüfen ob die Anzahl der Kapitel-/Titelsummenpositionen ('H') korrekt gezählt wird.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtHCount()
        {
            int anzahl = 1;
            Assert.AreEqual(anzahl, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "H").Count());
        }

        /// <summary>
        /// Prüfen ob die Anzahl der Angebotsendsumme-Positionen ('W') korrekt gezählt wird.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtWCount()
        {
            int anzahl = 0;
            // An expected count of zero passes only when no position in the file was classified as
            // "W".
            Assert.AreEqual(anzahl, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "W").Count());
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_PauschalPosMenge()
        {
            string menge = "1,000";
            // FirstOrDefault returns null when no "P" position exists, and reading Menge on it
            // then throws instead of producing an assertion failure. The quantity is kept as text
            // with a decimal comma and three decimals.
            Assert.AreEqual(menge, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "P").FirstOrDefault().Menge);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_PauschalPosEinheit()
        {
            string einheit = "psch";
            // The unit is compared exactly as the file gives it, in lower case.
            Assert.AreEqual(einheit, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "P").FirstOrDefault().Einheit);
        }


        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_FirstItemIsVR()
        {
            // Checks the order of LVPosList as well as the classification: the first element must
            // be the "VR" entry. An empty list yields null here and throws.
            Assert.AreEqual("VR", _BeispielLVRechnungDocReader.LVPosList.FirstOrDefault().Art);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtBMenge()
        {
            string menge = "2,800";
            // Uses the first "B" position; later tests on EP, GB and Langtext take the same
            // element, so all of them describe one position.
            Assert.AreEqual(menge, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "B").FirstOrDefault().Menge);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtBEP()
        {
            string ep = "250,63";
            // Unit price as text with two decimals after the comma.
            Assert.AreEqual(ep, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "B").FirstOrDefault().EP);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosList_ArtBGB()
        {
            string gb = "701,76";
            // Consistent with the other two fields of this position: 2,800 × 250,63 = 701,764,
            // shown rounded as "701,76". The test only compares text, though, and does not compute
            // anything.
            Assert.AreEqual(gb, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "B").FirstOrDefault().GB);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosKurztext_Kurztext()
        {
            string kurztext = "Baustelle einrichten";
            // Short text of the first "P" position, the same element whose Menge and Einheit are
            // checked above.
            Assert.AreEqual(kurztext, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "P").FirstOrDefault().Kurztext);
        }

        [TestMethod, DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosLangtext_Langtext()
        {
            // AppendLine adds Environment.NewLine after every line, including the last one.
            // Langtext must therefore end with a line break and use the same line endings as the
            // platform running the test.
            var langtext = new StringBuilder();
            langtext.AppendLine("Stahlbetonfertigteilsturz zur Überdeckung von Öffnungen");
            langtext.AppendLine("in Mörtelgruppe III verlegen, incl. Herstellen des");
            langtext.AppendLine("Auflagers.");
            langtext.AppendLine("Wanddicke : 36,5 cm Lichte Weite: bis 1,01 m");

            var actual = _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "B").FirstOrDefault();
            // Exact string equality, so a difference in wrapping, trailing spaces or line breaks
            // fails the test.
            Assert.AreEqual(langtext.ToString(), actual.Langtext);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_VROZ_OZ()
        {
            string expected = "";
            // The VR entry must have an empty OZ; a null OZ would fail, because AreEqual does not
            // treat "" and null as equal.
            Assert.AreEqual(expected, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "VR").FirstOrDefault().OZ);
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosGrundPosOZ_OZ()
        {
            string expected = "02.02.0020.";
            // The ordinal number is kept as written, including the trailing dot.
            Assert.AreEqual(expected, _BeispielLVRechnungDocReader.LVPosList.Where(l => l.Art == "G").FirstOrDefault().OZ);
        }

        // Mengenangabe bei den Grundpositionen wird nicht übertragen
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_LVPosGrundPosMenge_Menge()
        {
            // Position index used to choose the expected Menge for each of the first eight entries
            // of LVPosList.
            int idx = 0;
            string expected = "";

            foreach (LVPos pos in _BeispielLVRechnungDocReader.LVPosList)
            {
                // The switch reads idx before it is incremented, so the first position (idx 0)
                // expects "" and the third (idx 2) expects "1,000".
                switch (idx)
                {
                    case 0:
                    case 1:
                    case 3:
                    case 4:
                    case 5:
                        expected = "";
                        break;
                    case 2:
                        expected = "1,000";
                        break;
                    case 6:
                        expected = "2,800";
                        break;
                    case 7:
                        expected = "2,800";
                        break;
                    // From the ninth position on (idx 8) the method returns, so later positions
                    // are not checked.
                    default:
                        return;
                }
                // Incrementing before the assert does not change the result, because expected was
                // already chosen for this position.
                idx++;
                Assert.AreEqual(expected, pos.Menge);
            }
        }

        /// <summary>
        /// Eine Test-Datei lesen. Alle TML-Werte werden in die Objekt-Struktur von TMLReader überführt.
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Rechnung.tml")]
        public void ReadTMLFile_Rechnung_ValidTestFile_TMLValuesConvertedToObjects()
        {
            var filePath = TestFilePath("Rechnung.tml");
            // Uses its own reader for Rechnung.tml and does not touch the shared field.
            TMLDocReader pResource = new TMLDocReader(filePath);
            // Requires ReadTMLFile to report success, unlike the tests that ignore its return
            // value.
            Assert.AreEqual(true, pResource.ReadTMLFile());

            // Rechnungsinformation
            Assert.AreEqual("34565-2", pResource.ReInfos.ReNr, "ReInfos.ReNr");
            Assert.AreEqual("1", pResource.ReInfos.ReZahl);
            Assert.AreEqual("2", pResource.ReInfos.ReTyp);
            // Dates are compared as day.month.year text, not as parsed DateTime values.
            Assert.AreEqual("26.03.2015", (pResource.ReInfos.ReDatum));
            Assert.AreEqual("12.07.2017", (pResource.ReInfos.Leistungszeitraum));
            Assert.AreEqual("30.07.2017", (pResource.ReInfos.LeistungszeitraumBis));
            Assert.AreEqual("EUR", pResource.ReInfos.Waehrung);
            Assert.AreEqual("Euro", pResource.ReInfos.WaehrungBez);
            // Anbieter
            Assert.AreEqual("Muster Software AG", pResource.AN.Name1);
            Assert.AreEqual("EDV für Handwerk und Bau", pResource.AN.Name2);
            // The message argument names the field, because a failing comparison of empty strings
            // would otherwise be hard to locate.
            Assert.AreEqual("", pResource.AN.Name3, "AN.Name3");
            Assert.AreEqual("", pResource.AN.Name4, "AN.Name4");
            Assert.AreEqual("Beispielweg 12", pResource.AN.Strasse);
            Assert.AreEqual("99999", pResource.AN.PLZ);
            Assert.AreEqual("Musterstadt", pResource.AN.Ort);
            Assert.AreEqual("", pResource.AN.Land, "AN.Land");
            Assert.AreEqual("", pResource.AN.UStIdent, "AN.UStIdent");
            Assert.AreEqual("KDNr001", pResource.AN.KreditorNr);

            // zwei Bankverbindungen
            Assert.AreEqual(2, pResource.AN.Bank.Count);
            // Bank entries are indexed in the order the reader adds them, and both entries must
            // carry their own IBAN.
            Assert.AreEqual("DExx12345678900987654321", pResource.AN.Bank[0].IBAN);
            Assert.AreEqual("DRESDEFF290", pResource.AN.Bank[0].BIC);
            Assert.AreEqual("Dresdner Bank", pResource.AN.Bank[0].Bezeichnung);
            Assert.AreEqual("1234567890", pResource.AN.Bank[0].BLZ);
            Assert.AreEqual("DExx12345678905555555555", pResource.AN.Bank[1].IBAN);
            Assert.AreEqual("DRESDEFF290", pResource.AN.Bank[1].BIC);
            Assert.AreEqual("Dresdner Bank", pResource.AN.Bank[1].Bezeichnung);
            Assert.AreEqual("1234567890", pResource.AN.Bank[1].BLZ);

            // Abnehmer
            Assert.AreEqual("Architekturbüro Mustermann", pResource.AG.Name1);
            Assert.AreEqual("Vergabestelle", pResource.AG.Name2);
            Assert.AreEqual("", pResource.AG.Name3, "AG.Name3");
            Assert.AreEqual("beispiel name 4", pResource.AG.Name4);
            Assert.AreEqual("Musterstr. 47", pResource.AG.Strasse);
            Assert.AreEqual("12345", pResource.AG.PLZ);
            Assert.AreEqual("Berlin", pResource.AG.Ort);
            Assert.AreEqual("DE", pResource.AG.Land);
            Assert.AreEqual("ID666999333", pResource.AG.UStIdent);
            Assert.AreEqual("", pResource.AG.KreditorNr, "AG.KreditorNr");
            // AG.Bank must be an empty list rather than null, because reading Count on null would
            // throw.
            Assert.AreEqual(0, pResource.AG.Bank.Count);

            // LVInfos
            Assert.AreEqual("", pResource.LVInfos.SummeNetto, "LVInfos.SummeNetto");
            // In this file only USt is filled under LVInfos; all totals must come back as empty
            // strings.
            Assert.AreEqual("", pResource.LVInfos.Nachlass, "LVInfos.Nachlass");
            Assert.AreEqual("", pResource.LVInfos.SummePsch, "LVInfos.SummePsch");
            Assert.AreEqual("", pResource.LVInfos.Zwischensumme, "LVInfos.Zwischensumme");
            Assert.AreEqual("19,00", pResource.LVInfos.USt, "LVInfos.USt");
            Assert.AreEqual("", pResource.LVInfos.BruttoSumme, "LVInfos.BruttoSumme");
        }

        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_Rechnung.tml")]
        public void ReadTMLFile_BeispielLVRechnung_ValidTestFile_TMLValuesConvertedToObjects()
        {
            var filePath = TestFilePath("Beispiel-LV_Rechnung.tml");
            // Reads the same file that setup uses, but with a fresh reader, so the return value of
            // ReadTMLFile can be asserted.
            TMLDocReader pResource = new TMLDocReader(filePath);
            Assert.AreEqual(true, pResource.ReadTMLFile());

            // Rechnungsinformation
            Assert.AreEqual("34565-2", pResource.ReInfos.ReNr);
            Assert.AreEqual("1", pResource.ReInfos.ReZahl);
            Assert.AreEqual("2", pResource.ReInfos.ReTyp);
            Assert.AreEqual("30.08.2017", pResource.ReInfos.ReDatum);
            // An empty performance period in this file must give empty strings, not null.
            Assert.AreEqual("", (pResource.ReInfos.Leistungszeitraum));
            Assert.AreEqual("", (pResource.ReInfos.LeistungszeitraumBis));
            Assert.AreEqual("EUR", pResource.ReInfos.Waehrung);
            Assert.AreEqual("Euro", pResource.ReInfos.WaehrungBez);
            // keine Anzahlungen
            Assert.AreEqual(0, pResource.ReInfos.Anzahlungen.Count);

            // Anbieter
            Assert.AreEqual("Muster Software AG", pResource.AN.Name1);
            Assert.AreEqual("EDV für Handwerk und Bau", pResource.AN.Name2);
            Assert.AreEqual("", pResource.AN.Name3, "AN.Name3");
            Assert.AreEqual("", pResource.AN.Name4, "AN.Name4");
            Assert.AreEqual("Beispielweg 12", pResource.AN.Strasse);
            Assert.AreEqual("99999", pResource.AN.PLZ);
            Assert.AreEqual("Musterstadt", pResource.AN.Ort);
            Assert.AreEqual("", pResource.AN.Land, "AN.Land");
            Assert.AreEqual("ust_id_seller_an", pResource.AN.UStIdent, "AN.UStIdent");
            Assert.AreEqual("", pResource.AN.KreditorNr, "AN.KreditorNr");
            // Four seller bank entries are expected. The indices below depend on the reader
            // keeping their order.
            Assert.AreEqual(4, pResource.AN.Bank.Count);
            // The expected IBAN keeps its spaces, so the test requires the value to pass through
            // exactly as read.
            Assert.AreEqual("DE19 12341234 1234123412", pResource.AN.Bank[0].IBAN, "AN.Bank(0).IBAN");
            Assert.AreEqual("BELADEBEXXX", pResource.AN.Bank[0].BIC, "AN.Bank(0).BIC");
            Assert.AreEqual("bank_bez_an1", pResource.AN.Bank[0].Bezeichnung);
            Assert.AreEqual("12341234", pResource.AN.Bank[0].BLZ);
            Assert.AreEqual("DE99 1111 1111 2222 2222 22", pResource.AN.Bank[1].IBAN, "AN.Bank(1).IBAN");
            Assert.AreEqual("RBOSGGSX", pResource.AN.Bank[1].BIC, "AN.Bank(1).BIC");
            Assert.AreEqual("bank_bez_an_2", pResource.AN.Bank[1].Bezeichnung);
            Assert.AreEqual("11111111", pResource.AN.Bank[1].BLZ);
            Assert.AreEqual("DE99 1111 1111 2222 2222 23", pResource.AN.Bank[2].IBAN, "AN.Bank(2).IBAN");
            // The third and fourth entries have no BIC; an empty string is expected, not null.
            Assert.AreEqual("", pResource.AN.Bank[2].BIC, "AN.Bank(2).BIC");
            Assert.AreEqual("bank_bez_an_3", pResource.AN.Bank[2].Bezeichnung);
            Assert.AreEqual("11111111", pResource.AN.Bank[2].BLZ);
            Assert.AreEqual("DE99 1111 1111 2222 2222 24", pResource.AN.Bank[3].IBAN, "AN.Bank(3).IBAN");
            Assert.AreEqual("", pResource.AN.Bank[3].BIC, "AN.Bank(3).BIC");
            Assert.AreEqual("bank_bez_an_4", pResource.AN.Bank[3].Bezeichnung);
            Assert.AreEqual("11111111", pResource.AN.Bank[3].BLZ);

            // Abnehmer
            Assert.AreEqual("Architekturbüro Mustermann", pResource.AG.Name1);
            Assert.AreEqual("Vergabestelle", pResource.AG.Name2);
            Assert.AreEqual("", pResource.AG.Name3, "AG.Name3");
            Assert.AreEqual("", pResource.AG.Name4);
            Assert.AreEqual("Musterstr. 47", pResource.AG.Strasse);
            Assert.AreEqual("12345", pResource.AG.PLZ);
            Assert.AreEqual("Berlin", pResource.AG.Ort);
            Assert.AreEqual("", pResource.AG.Land);
            Assert.AreEqual("", pResource.AG.UStIdent, "AG.UStIdent");
            Assert.AreEqual("deb01", pResource.AG.KreditorNr);
            // The buyer also has two bank entries. Some of their IBANs are written without spaces
            // and some with spaces, and each form is compared verbatim.
            Assert.AreEqual(2, pResource.AG.Bank.Count);
            Assert.AreEqual("DE991111111111111111", pResource.AG.Bank[0].IBAN, "AG.Bank.Item(0).IBAN");
            Assert.AreEqual("", pResource.AG.Bank[0].BIC, "AG.Bank(0).BIC");
            Assert.AreEqual("bank_bez_ag1", pResource.AG.Bank[0].Bezeichnung);
            Assert.AreEqual("11111111", pResource.AG.Bank[0].BLZ);
            Assert.AreEqual("AT996666655555555555", pResource.AG.Bank[1].IBAN, "AG.Bank.Item(1).IBAN");
            Assert.AreEqual("", pResource.AG.Bank[1].BIC, "AG.Bank(1).BIC");
            Assert.AreEqual("bank_bez_ag2", pResource.AG.Bank[1].Bezeichnung);
            Assert.AreEqual("66666", pResource.AG.Bank[1].BLZ);

            // LVInfos
            Assert.AreEqual("4297,96", pResource.LVInfos.SummeNetto);
            // Nachlass keeps the percent sign, so it is a display string and not a number.
            Assert.AreEqual("10,00%", pResource.LVInfos.Nachlass);
            Assert.AreEqual("", pResource.LVInfos.SummePsch, "LVInfos.SummePsch");
            // Consistent with a 10 % discount on the net sum: 4297,96 × 0,9 = 3868,164, shown as
            // "3868,16".
            Assert.AreEqual("3868,16", pResource.LVInfos.Zwischensumme);
            Assert.AreEqual("19,00", pResource.LVInfos.USt);
            // Consistent with 19 % tax on the subtotal: 3868,16 × 1,19 = 4603,1104, shown as
            // "4603,11".
            Assert.AreEqual("4603,11", pResource.LVInfos.BruttoSumme);
        }

        /// <summary>
        /// Prüfen ob Anzahlungen ausgelesen werden: "Rechnung.Kopfdaten.Positionsbezogen.VA.Anzahlung"
        /// </summary>
        [TestMethod(), DeploymentItem(@"..\zugferd-konverter\ExampleFiles\Beispiel-LV_mit_Anzahlung.tml")]
        public void ReadTMLFile_BeispielLVMitAnzahlung_ValidTestFile_TMLValuesConvertedToObjects()
        {
            var filePath = TestFilePath("Beispiel-LV_mit_Anzahlung.tml");
            TMLDocReader pResource = new TMLDocReader(filePath);
            // The return value is not checked here; the count and value assertions below show
            // whether the payments were read.
            pResource.ReadTMLFile();

            // Anzahlung
            Assert.AreEqual(2, pResource.ReInfos.Anzahlungen.Count);
            // The first payment adds up: 840,34 net + 159,66 tax = 1000 gross, and 840,34 × 0,19 =
            // 159,6646 rounds to 159,66. Percentages and amounts are kept as written, here "19"
            // and "1000" without decimals.
            Assert.AreEqual("840,34", pResource.ReInfos.Anzahlungen[0].Netto);
            Assert.AreEqual("19", pResource.ReInfos.Anzahlungen[0].USt);
            Assert.AreEqual("159,66", pResource.ReInfos.Anzahlungen[0].UStValue);
            Assert.AreEqual("1000", pResource.ReInfos.Anzahlungen[0].Brutto);
            // The second payment is exactly half of the first: 420,17 + 79,83 = 500, and 420,17 ×
            // 0,19 = 79,8323 rounds to 79,83.
            Assert.AreEqual("420,17", pResource.ReInfos.Anzahlungen[1].Netto);
            Assert.AreEqual("19", pResource.ReInfos.Anzahlungen[1].USt);
            Assert.AreEqual("79,83", pResource.ReInfos.Anzahlungen[1].UStValue);
            Assert.AreEqual("500", pResource.ReInfos.Anzahlungen[1].Brutto);
        }
    }
}
