/*
 * Tests that read the example TML files deployed beside the tests, convert them with
 * ConverterBasic and check the resulting Konik invoice, and that check SumCalculator on its own.
 * Read and Convert assert that their step succeeded, so a failure shows at the step where it
 * happens. Some tests change properties of an already read TMLDocReader and convert it again,
 * which works because Convert builds a new ConverterBasic on each call.
 */
using System;
using System.IO;
using System.Linq;
using com.neovisionaries.i18n;
using io.konik.zugferd;
using io.konik.zugferd.unece.codes;
using io.konik.zugferd.unqualified;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using TMLReader;
using TMLToZugFerdConverter;

namespace TMLReaderTests
{
    [TestClass]
    public class ConverterBasicTests
    {
        /// <summary>
        /// Each name is used twice: DeploymentItem copies the file into the deployment directory,
        /// and Read then opens it there.
        /// </summary>
        private const string Rechnung = "Beispiel-LV_Rechnung.tml";
        private const string MitAnzahlung = "Beispiel-LV_mit_Anzahlung.tml";

        /// <summary>
        /// MSTest sets this before each test; Read needs its DeploymentDirectory, which is why Read
        /// is an instance method.
        /// </summary>
        public TestContext TestContext { get; set; }

        [TestMethod, DeploymentItem(@"..\zugferd-konverter\ExampleFiles\" + Rechnung)]
        public void Convert_BeispielLVRechnung_InvoiceHoldsFileValues()
        {
            Invoice invoice = Convert(Read(Rechnung));

            Assert.AreEqual("34565-2", invoice.getHeader().getInvoiceNumber());
            Assert.AreEqual("1 Abschlagsrechnung", invoice.getHeader().getName());
            // The issued date prints as yyyyMMdd, taken in the machine's time zone.
            Assert.AreEqual("20170830", invoice.getHeader().getIssued().ToString());
            // Only P, G, B and the two N positions carry SB and a billable Art.
            var items = invoice.getTrade().getItems();
            CollectionAssert.AreEqual(new[] { "Baustelle einrichten", "Mauerwerk", "Fertigteilsturz", "Schalung", "Regiestunden" },
                items.Select(i => i.getProduct().getName()).ToArray());
            // Quantities are compared as doubles; Value and this line both go through
            // BigDecimal.doubleValue.
            CollectionAssert.AreEqual(new[] { 1, 2.8, 2.8, 12, 4 }, items.Select(i => i.getDelivery().getBilledQuantity().getValue().doubleValue()).ToArray());
            // "lfm" gives no unit; "Std." loses its dot.
            CollectionAssert.AreEqual(new[] { UnitOfMeasurement.LUMP_SUM, UnitOfMeasurement.METER_SQUARE, UnitOfMeasurement.METER, null, UnitOfMeasurement.HOUR },
                items.Select(i => i.getDelivery().getBilledQuantity().getUnit()).ToArray());
            // items[2] is the third billable position, Fertigteilsturz.
            Assert.AreEqual(250.63, Value(items[2].getAgreement().getNetPrice().getAmount()));

            var agreement = invoice.getTrade().getAgreement();
            // The seller's name lines are joined with Environment.NewLine into one name.
            Assert.AreEqual("Muster Software AG" + Environment.NewLine + "EDV für Handwerk und Bau", agreement.getSeller().getName());
            Assert.AreEqual("Architekturbüro Mustermann" + Environment.NewLine + "Vergabestelle", agreement.getBuyer().getName());

            var sums = invoice.getTrade().getSettlement().getMonetarySummation();
            Assert.AreEqual(4297.96, Value(sums.getLineTotal()));
            // 429.796 is a tenth of the line total 4297.96; the tolerance absorbs the double
            // conversion.
            Assert.AreEqual(429.796, Value(sums.getAllowanceTotal()), 1e-9);
            Assert.AreEqual(0, Value(sums.getChargeTotal()));
            // 4297.96 − 429.796 = 3868.164, held at two decimals as 3868.16.
            Assert.AreEqual(3868.16, Value(sums.getTaxBasisTotal()));
            // 19 % of the tax basis: 3868.16 × 0.19 = 734.9504.
            Assert.AreEqual(734.9504, Value(sums.getTaxTotal()), 1e-9);
            // 3868.16 + 734.9504 = 4603.1104, held at two decimals.
            Assert.AreEqual(4603.11, Value(sums.getGrandTotal()));
            Assert.AreSame(CurrencyCode.EUR, sums.getGrandTotal().getCurrency());
        }

        [TestMethod]
        public void SumCalculator_NachlassOrPauschal_GiveDiscountOrCharge()
        {
            // Sums uses SummeNetto 1000: "10,00%" with a decimal comma is 10 % of 1000, giving
            // 100, while "10" without a percent sign is the amount 10 itself.
            Assert.AreEqual(100m, Sums("10,00%", "").Discount);
            Assert.AreEqual(10m, Sums("10", "").Discount);
            // A negative percentage turns into a charge: 5 % of 1000 gives 50, and no discount.
            SumCalculator charge = Sums("-5%", "");
            Assert.IsTrue(charge.ContainsCharge && !charge.ContainsDiscount);
            Assert.AreEqual(50m, charge.Charge);
            // A lump sum below SummeNetto is a discount (1000 − 900 = 100); one above it is a
            // charge (1100 − 1000 = 100).
            Assert.AreEqual(100m, Sums("", "900").Discount);
            Assert.AreEqual(100m, Sums("", "1100").Charge);
            // VAT is taken from Zwischensumme, not from the discounted Summe.
            Assert.AreEqual(380m, Sums("10%", "").VatValue);
        }

        [TestMethod, DeploymentItem(@"..\zugferd-konverter\ExampleFiles\" + MitAnzahlung)]
        public void Convert_Anzahlungen_PrepaidAndDueOnlyForReTyp2And6()
        {
            TMLDocReader reader = Read(MitAnzahlung);
            var sums = Convert(reader).getTrade().getSettlement().getMonetarySummation();
            Assert.AreEqual(1500, Value(sums.getTotalPrepaid()));
            Assert.AreEqual(3103.11, Value(sums.getDuePayable()), 1e-9);

            // Changing ReTyp on the already read reader and converting again shows that the
            // prepaid and due amounts depend on ReTyp, not on the file.
            reader.ReInfos.ReTyp = "4";
            sums = Convert(reader).getTrade().getSettlement().getMonetarySummation();
            // For ReTyp 4 both amounts stay unset, so they are null rather than zero.
            Assert.IsNull(sums.getTotalPrepaid());
            Assert.IsNull(sums.getDuePayable());
        }

        [TestMethod, DeploymentItem(@"..\zugferd-konverter\ExampleFiles\" + Rechnung)]
        public void Convert_UnknownUnitCurrencyCountry_FallBack()
        {
            TMLDocReader reader = Read(Rechnung);
            // The example file's Land value gives no country code, so the seller's address country
            // is null.
            Assert.IsNull(Convert(reader).getTrade().getAgreement().getSeller().getAddress().getCountry());

            // A UN/ECE code passes as it is; a country name or alpha-3 code gives the country.
            reader.LVPosList.First(p => p.Art == "P").Einheit = "MTQ";
            reader.AN.Land = "Deutschland";
            reader.AG.Land = "aut";
            Invoice invoice = Convert(reader);
            // items[0] is the first P position, the one whose Einheit was just set to MTQ.
            Assert.AreSame(UnitOfMeasurement.METER_CUBIC, invoice.getTrade().getItems()[0].getDelivery().getBilledQuantity().getUnit());
            Assert.AreSame(CountryCode.DE, invoice.getTrade().getAgreement().getSeller().getAddress().getCountry());
            Assert.AreSame(CountryCode.AT, invoice.getTrade().getAgreement().getBuyer().getAddress().getCountry());

            // The currency: a code in any case, a country's currency, then "€" in WaehrungBez.
            foreach (var c in new[] { new[] { "chf", "", "CHF" }, new[] { "at", "", "EUR" }, new[] { "?", "€", "EUR" }, new[] { "?", "", null } })
            {
                reader.ReInfos.Waehrung = c[0];
                reader.ReInfos.WaehrungBez = c[1];
                var currency = Convert(reader).getTrade().getSettlement().getMonetarySummation().getGrandTotal().getCurrency();
                // c[0] is the assertion message, so a failure names the case; the last case has no
                // currency and expects null.
                Assert.AreEqual(c[2], currency?.ToString(), c[0]);
            }
        }

        /// <summary>
        /// Returns the reader so that a test can change its values and convert it again.
        /// </summary>
        private TMLDocReader Read(string fileName)
        {
            var reader = new TMLDocReader(Path.Combine(TestContext.DeploymentDirectory, fileName));
            Assert.IsTrue(reader.ReadTMLFile());
            return reader;
        }

        /// <summary>
        /// A new ConverterBasic on every call makes changes to the reader show in the next invoice.
        /// </summary>
        private static Invoice Convert(TMLDocReader reader)
        {
            var converter = new ConverterBasic(reader);
            Assert.IsTrue(converter.Convert());
            return converter.Invoice;
        }

        private static SumCalculator Sums(string nachlass, string pauschal)
        {
            // Zwischensumme 2000 differs from SummeNetto 1000, so a test can tell which of the two
            // a sum is based on, for example the 380 VAT, which is 19 % of 2000.
            return new SumCalculator(new LVInfos { SummeNetto = "1000", Nachlass = nachlass, SummePsch = pauschal, Zwischensumme = "2000", USt = "19,00" });
        }

        /// <summary>
        /// Goes through BigDecimal.doubleValue, which parses the plain decimal text of the value.
        /// </summary>
        private static double Value(Amount amount)
        {
            return amount.getValue().doubleValue();
        }
    }
}
