/*
 * Derives discount, charge and VAT amounts from TML summary values once, at construction.
 * `Nachlass` takes precedence over `SummePsch`, and numbers that fail to parse count as 0. An
 * exception anywhere in `Calculate` is swallowed and skips the remaining steps, so VAT stays 0 if
 * the charge step throws.
 */
using System;

namespace TMLToZugFerdConverter
{
    public class SumCalculator
    {
        public SumCalculator(TMLReader.LVInfos tml)
        {
            _tml = tml;
            Calculate();
        }

        private void Calculate()
        {
            try
            {
                _ContainsCharge = false;
                _ContainsDiscount = false;

                //Nachlass
                CalculateChargeAndDiscount();
                
                //Steuerberechnung
                CalculateVAT();
            }
            catch (Exception) { } //Summe konnte nicht berechnet werden.
        }

        /// <summary>
        /// Berechnet die Differenz zwischen Pauschal und Summe netto. Je nachdem ob Pauschal oder Rabatt.
        /// Setzt die Variablen entsprechend.
        /// </summary>
        private void CalculateChargeAndDiscount()
        {
            if (_tml.Nachlass.Length > 0)
            {
                CalculateChargeAndDiscountFieldNachlass(_tml.Nachlass);
            }
            else if (_tml.SummePsch.Length > 0)
            {
                CalculateChargeAndDiscountFieldPauschal(_tml.SummePsch);
            }

        }

        /// <summary>
        /// A trailing "%" makes the value a rate of `SummeNetto`: netto 1000 and "5%" give a
        /// discount of 50. Without "%" the value is an absolute amount. A negative value becomes a
        /// charge, e.g. "-20" gives a charge of 20, and 0 sets neither.
        /// </summary>
        private void CalculateChargeAndDiscountFieldNachlass(string tmlNachlass)
        {
            decimal netto = ParseTMLString(_tml.SummeNetto);
            bool percentGiven = ClearPercent(ref tmlNachlass);
            decimal nachlass;
            decimal diffValue;

            if (percentGiven)
            {
                nachlass = ParseTMLString(tmlNachlass);
                diffValue = Math.Abs(netto * (nachlass / 100));
            }
            else 
            {
                nachlass = ParseTMLString(tmlNachlass);
                diffValue = Math.Abs(nachlass) ;
            }

            if (nachlass > 0)
            {
                _ContainsDiscount = true;
                _discount = diffValue;
            }
            else if (nachlass < 0)
            {
                _ContainsCharge = true;
                _charge = diffValue;
            }
        }

        /// <summary>
        /// Compares the flat total with net. Netto 1000 and pauschal 950 give a discount of 50,
        /// pauschal 1050 gives a charge of 50, and equal values mark a charge of 0.
        /// </summary>
        private void CalculateChargeAndDiscountFieldPauschal(string tmlPauschal)
        {
            decimal pauschal = ParseTMLString(tmlPauschal);
            decimal netto = ParseTMLString(_tml.SummeNetto);

            if (netto > pauschal)
            {
                _ContainsDiscount = true;
                _discount = netto - pauschal;
            }
            else
            {
                _ContainsCharge = true;
                _charge = pauschal - netto;
            }
        }

        /// <summary>
        /// Unrounded: `Zwischensumme` 950 with `USt` "19%" gives 180.5.
        /// </summary>
        private void CalculateVAT()
        {
            string percentAsString = _tml.USt;
            ClearPercent(ref percentAsString);

            _VatValue = ParseTMLString(_tml.Zwischensumme) * (ParseTMLString(percentAsString) / 100);
        }

        /// <summary>
        /// `TrimEnd` with an empty array trims trailing whitespace. Returns true when at least one
        /// "%" was removed.
        /// </summary>
        private bool ClearPercent(ref string tmlValue)
        {
            int removedCount = 0;
            tmlValue = StringEx.RemoveFromEnd(tmlValue.TrimEnd(new char[] { }), "%", -1, ref removedCount);
            return removedCount > 0;
        }

        /// <summary>
        /// Parses with the current culture; failure yields 0 instead of throwing.
        /// </summary>
        public static decimal ParseTMLString(string tml)
        {
            decimal result;
            if (decimal.TryParse(tml, out result))
                return result;

            return 0.0m;
        }

        private TMLReader.LVInfos _tml;
        private bool _ContainsCharge;
        private bool _ContainsDiscount;
        private decimal _discount;
        private decimal _charge;
        private decimal _VatValue;

        public bool ContainsCharge { get { return _ContainsCharge; } }
        public bool ContainsDiscount { get { return _ContainsDiscount; } }
        public decimal Discount { get { return _discount; } }
        public decimal Charge { get { return _charge; } }
        public decimal VatValue { get { return _VatValue; } }
    }
}
