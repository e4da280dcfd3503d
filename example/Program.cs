/*
 * Command-line program that reads one TML file, converts it to a ZUGFeRD BASIC invoice and prints
 * the header, parties, items, taxes and totals. It returns exit code 1, with a message on standard
 * error, for a wrong argument count, a failed read or a failed conversion, and 0 after printing.
 */
using System;
using io.konik.zugferd;
using io.konik.zugferd.entity.trade;
using io.konik.zugferd.entity.trade.item;
using io.konik.zugferd.unqualified;
using TMLReader;
using TMLToZugFerdConverter;

namespace Example
{
    /// <summary>
    /// Reads a TML file, converts it to a ZUGFeRD BASIC invoice and prints the invoice.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Exactly one argument, the TML file, is accepted.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("Usage: mono Example.exe FILE.tml");
                return 1;
            }
            // Mono takes ASCII for the console where the C library lacks the locale of LANG.
            Console.OutputEncoding = new System.Text.UTF8Encoding(false);
            var reader = new TMLDocReader(args[0]);
            // ReadTMLFile reports I/O and XML errors as false instead of throwing, so the result
            // must be checked here.
            if (!reader.ReadTMLFile())
            {
                Console.Error.WriteLine("Could not read the TML file " + args[0]);
                return 1;
            }
            var converter = new ConverterBasic(reader);
            if (!converter.Convert())
            {
                Console.Error.WriteLine("Could not convert the TML file " + args[0]);
                return 1;
            }
            Print(converter.Invoice);
            return 0;
        }

        private static void Print(Invoice invoice)
        {
            Console.WriteLine("Invoice {0}: {1}, {2}", invoice.getHeader().getInvoiceNumber(), invoice.getHeader().getName(), invoice.getHeader().getIssued());
            Trade trade = invoice.getTrade();
            // Name lines are joined with Environment.NewLine in the invoice and printed here on
            // one line, separated by commas.
            Console.WriteLine("Seller: " + trade.getAgreement().getSeller().getName().Replace(Environment.NewLine, ", "));
            Console.WriteLine("Buyer: " + trade.getAgreement().getBuyer().getName().Replace(Environment.NewLine, ", "));
            foreach (Item item in trade.getItems())
            {
                Quantity quantity = item.getDelivery().getBilledQuantity();
                // An unknown unit leaves the unit null, so ?. prints nothing for it; Text prints
                // "" when there is no agreement.
                Console.WriteLine("  {0} {1}: {2} {3} at {4}", item.getPosition().getPositionNumber(), item.getProduct().getName(),
                    quantity.getValue(), quantity.getUnit()?.getCode(), Text(item.getAgreement()?.getNetPrice().getAmount()));
            }
            Settlement settlement = trade.getSettlement();
            foreach (TradeTax tax in settlement.getTradeTax())
            {
                Console.WriteLine("{0} {1} % of {2}: {3}", tax.getType(), tax.getPercentage(), Text(tax.getBasis()), Text(tax.getCalculated()));
            }
            MonetarySummation sums = settlement.getMonetarySummation();
            Total("Line total", sums.getLineTotal());
            Total("Charge total", sums.getChargeTotal());
            Total("Allowance total", sums.getAllowanceTotal());
            Total("Tax basis total", sums.getTaxBasisTotal());
            Total("Tax total", sums.getTaxTotal());
            Total("Grand total", sums.getGrandTotal());
            // Prepaid and due amounts are set only for some invoice types, and Total skips them
            // when they are null.
            Total("Total prepaid", sums.getTotalPrepaid());
            Total("Due payable", sums.getDuePayable());
        }

        /// <summary>Prints a total that is set, and nothing for one that is not.</summary>
        private static void Total(string label, Amount amount)
        {
            if (amount != null)
            {
                Console.WriteLine("{0}: {1}", label, Text(amount));
            }
        }

        private static string Text(Amount amount)
        {
            // Prints the value and then the currency; a null currency leaves only a trailing
            // space.
            return amount == null ? "" : amount.getValue() + " " + amount.getCurrency();
        }
    }
}
