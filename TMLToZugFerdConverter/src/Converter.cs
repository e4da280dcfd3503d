/*
 * Holds the shared base for turning the data of a TMLDocReader into a konik ZUGFeRD Invoice.
 * Derived classes supply OnInvoiceInit, which the constructor calls, and Convert. They use the
 * protected helpers here to map TML text for units, currencies, countries, dates, decimals and
 * invoice kinds onto konik and nv-i18n types. Several helpers return null, an empty string or zero
 * instead of throwing when text cannot be mapped, so callers have to check what they get back.
 */
using System;
using java.math;
using java.util;
using TMLReader;
using System.Text;
namespace TMLToZugFerdConverter
{
    public abstract class Converter
    {
        /// <summary>
        /// Set once by the constructor. ConvertTMLReTyp and GetSums read it, so it has to hold a
        /// reader whose ReInfos and LVInfos are filled.
        /// </summary>
        protected TMLDocReader _tmlReader;

        protected abstract void OnInvoiceInit();

        /// <summary>
        /// Backing field for Invoice. Nothing in this class assigns it, so it stays null until a
        /// derived class or a caller sets Invoice.
        /// </summary>
        private io.konik.zugferd.Invoice _Invoice;

        public Converter(TMLReader.TMLDocReader sourceTML)
        {
            // The reader is stored before OnInvoiceInit runs so the hook can already use it. The
            // hook runs before the body of any derived constructor, so it cannot depend on state
            // that such a body sets.
            _tmlReader = sourceTML;
            OnInvoiceInit();
        }

        public abstract bool Convert();

        public virtual io.konik.zugferd.Invoice Invoice
        {
            get
            {
                return _Invoice;
            }
            set
            {
                _Invoice = value;
            }
        }

        /// <summary>
        /// Joins the non-empty name lines with line breaks, e.g. Name1 "Bau GmbH" and Name3 "Nord"
        /// give "Bau GmbH", Environment.NewLine and "Nord". A null company or any exception gives an
        /// empty string.
        /// </summary>
        protected virtual string GetTradePartyName(Firma company)
        {
            try
            {
                if (company == null)
                    return string.Empty;

                StringBuilder name = new StringBuilder();
                name.AppendNotEmptyLine(company.Name1);
                name.AppendNotEmptyLine(company.Name2);
                name.AppendNotEmptyLine(company.Name3);
                name.AppendNotEmptyLine(company.Name4);
                // The last appended line ends in Environment.NewLine, so it is trimmed here so the
                // name does not end with an empty line.
                string result = name.ToString().RemoveFromEnd(Environment.NewLine);
                return result;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return string.Empty;
        }

        protected virtual io.konik.zugferd.unece.codes.UnitOfMeasurement ConvertUnit(string tmlUnit)
        {
            // https://doku.elster.de/wiki/display/EDILF/Gueltige+Werte+NAD-DE-6411+BDEW
            if (tmlUnit.EndsWith("."))
                tmlUnit = tmlUnit.RemoveFromEnd(".", 1);

            io.konik.zugferd.unece.codes.UnitOfMeasurement result;
            string lowerCaseUnit = tmlUnit.ToLower();

            // Matching uses the lowercased text, so "QM" and "qm" both give METER_SQUARE, and
            // "Stk." becomes "stk" and gives ARTICLE.
            switch (lowerCaseUnit)
            {
                case "stk":
                case "stck":
                case "stück":
                case "st":
                case "stc":
                {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.ARTICLE;
                        break;
                    }

                case "mm":
                {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.MILLIMETER;
                        break;
                    }

                case "mm2":
                case "mm^2":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.MILLIMETER_SQUARE;
                        break;
                    }

                case "m":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.METER;
                        break;
                    }

                case "m2":
                case "m²":
                case "m^2":
                case "qm":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.METER_SQUARE;
                        break;
                    }

                case "m3":
                case "m³":
                case "m^3":
                case "qqm":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.METER_CUBIC;
                        break;
                    }

                case "l":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.LITRE;
                        break;
                    }

                case "lfm":
                case "lfdm":
                    {
                        // Running-metre units get no unit code on purpose, so callers must handle
                        // a null result for "lfm" and "lfdm".
                        result = null;
                        break;
                    }

                case "psch":
                case "pausch":
                case "pauschal":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.LUMP_SUM;
                        break;
                    }

                case "pack":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.SET;
                        break;
                    }

                case "kg":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.KILOGRAM;
                        break;
                    }

                case "t":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.TON_METRIC;
                        break;
                    }

                case "std":
                case "stunden":
                case "h":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.HOUR;
                        break;
                    }

                case "min":
                case "minuten":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.MINUTE;
                        break;
                    }

                case "km":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.KILOMETER;
                        break;
                    }

                case "kwh":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.KILOWATT_HOUR;
                        break;
                    }

                case "tag":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.DAY;
                        break;
                    }

                case "woche":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.WEEK;
                        break;
                    }

                case "monat":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.MONTH;
                        break;
                    }

                case "perc":
                case "%":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.PERCENT;
                        break;
                    }

                case "ha":
                case "hektar":
                case "hektare":
                    {
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.HECTARE;
                        break;
                    }

                default:
                    {
                        // Unknown text goes to getByCode with its original casing, not with
                        // lowerCaseUnit, so a code that is already valid passes through as
                        // written.
                        result = io.konik.zugferd.unece.codes.UnitOfMeasurement.getByCode(tmlUnit);
                        break;
                    }
            }

            return result;
        }

        protected virtual com.neovisionaries.i18n.CurrencyCode ConvertCurrency(string tmlCurrency)
        {
            com.neovisionaries.i18n.CurrencyCode code = null;
            // Each lookup sits in its own empty catch so that a failure or a null result falls
            // through to the next way of reading the text. The order is currency code ignoring
            // case, then the exact enum name, then a country code.
            try
            {
                code = com.neovisionaries.i18n.CurrencyCode.getByCodeIgnoreCase(tmlCurrency);
            }
            catch (Exception)
            {
            }

            if (code != null)
                return code;

            try
            {
                code = com.neovisionaries.i18n.CurrencyCode.valueOf(tmlCurrency);
            }
            catch (Exception)
            {
            }

            if (code != null)
                return code;

            try
            {
                code = com.neovisionaries.i18n.CurrencyCode.getByCountryIgnoreCase(tmlCurrency);
            }
            catch (Exception)
            {
            }

            if (code != null)
                return code;

            // Only reached when all three lookups gave null. "€" or "euro" in any casing then
            // gives EUR, and anything else returns null.
            string langCode = tmlCurrency.ToLower();
            if (langCode == "€" | langCode == "euro")
                code = com.neovisionaries.i18n.CurrencyCode.EUR;

            return code;
        }

        protected virtual string ConvertTMLReTyp(string tmlValue)
        {
            // A null kind is treated like an empty one and so falls to the default "Rechnung".
            switch (tmlValue ?? "")
            {
                case "1":
                    {
                        return "Vorauszahlung";
                    }

                case "2":
                    {
                        // Only this kind adds the invoice number from the reader, so a ReZahl of
                        // "3" gives "3 Abschlagsrechnung". This needs _tmlReader.ReInfos to be
                        // non-null.
                        return _tmlReader.ReInfos.ReZahl + " Abschlagsrechnung";
                    }

                case "3":
                    {
                        return "Teilschlussrechnung";
                    }

                case "4":
                    {
                        return "Schlussrechnung";
                    }

                case "5":
                    {
                        return "Auftragsabschluss";
                    }

                case "6":
                    {
                        return "Einzelrechnung";
                    }

                default:
                    {
                        return "Rechnung";
                    }
            }
        }

        protected virtual io.konik.zugferd.unqualified.ZfDate ConvertTMLDate(string tmlDate)
        {
            try
            {
                DateTime date;
                // DateTime.TryParse uses the current culture, so the accepted day and month order
                // depends on the machine running the conversion.
                if (DateTime.TryParse(tmlDate, out date))
                {
                    // java.util.Calendar counts months from zero, hence Month - 1: a DateTime
                    // month of 3 becomes Calendar month 2. set(year, month, day) leaves the
                    // time-of-day fields at the current time, which getInstance supplied.
                    Calendar helpCal = Calendar.getInstance();
                    helpCal.set(date.Year, date.Month - 1, date.Day);
                    return new io.konik.zugferd.unqualified.ZfDateDay(helpCal.getTime());
                }
            }
            catch (Exception)
            {
            }

            // Text that cannot be parsed, and any exception from the Java calls, gives null
            // instead of a date.
            return null;
        }

        protected virtual BigDecimal ConvertTMLDecimal(string tmlDecimal)
        {
            var aDecimal = decimal.Zero;         // zero just places a default value, you don't have to assign it that way
            // Parsing uses the current culture. The value then goes through double before
            // BigDecimal.valueOf, so it keeps only the precision a double can hold.
            if (decimal.TryParse(tmlDecimal, out aDecimal))
            {
                return java.math.BigDecimal.valueOf(System.Convert.ToDouble(aDecimal));
            }

            // Text that does not parse gives zero, so a missing amount looks the same as a real
            // zero.
            return new BigDecimal(0d);
        }

        protected virtual com.neovisionaries.i18n.CountryCode ConvertCountry(string tmlCountry)
        {
            com.neovisionaries.i18n.CountryCode code = null;
            // Uppercasing first lets valueOf match enum names such as "DE". A null country throws
            // here, outside the try blocks.
            tmlCountry = tmlCountry.ToUpper();

            try
            {
                // First the exact enum name is tried, then an ISO code ignoring case. Exceptions
                // are swallowed so each step falls through to the next.
                code = com.neovisionaries.i18n.CountryCode.valueOf(tmlCountry);
            }
            catch (Exception)
            {
            }

            if (code is object)
                return code;

            try
            {
                code = com.neovisionaries.i18n.CountryCode.getByCodeIgnoreCase(tmlCountry);
            }
            catch (Exception)
            {
            }

            if (code is object)
                return code;

            // Last fallback for written-out names: "Deutschland", "germany" or "GER" give DE, and
            // "Österreich", "oesterreich" or "AUT" give AT. Anything else returns null.
            string langCode = tmlCountry.ToLower();
            if (langCode == "deutschland" | langCode == "germany" | langCode == "ger")
            {
                code = com.neovisionaries.i18n.CountryCode.DE;
            }
            else if (langCode == "oesterreich" | langCode == "österreich" | langCode == "aut")
            {
                code = com.neovisionaries.i18n.CountryCode.AT;
            }

            return code;
        }

        protected virtual bool CanAddPos(LVPos Position)
        {
            string art = Position.Art;
            // Positions of these Art kinds are never added, whatever their SB holds.
            if (art == "LO" | art == "NG" | art == "GG" | art == "AG" | art == "VR" | art == "H")
                return false;
            // A position also needs an SB that is neither null nor empty, so a null or "" SB
            // rejects it.
            if (Position.SB == null)
                return false;
            return Position.SB.Length > 0;
        }

        protected virtual SumCalculator GetSums()
        {
            // Builds totals from the whole document's LVInfos by way of the overridable overload.
            return GetSums(_tmlReader.LVInfos);
        }

        protected virtual SumCalculator GetSums(TMLReader.LVInfos tmlLVInfos)
        {
            // Each call builds a new SumCalculator, so callers that need the totals more than once
            // should keep the result instead of calling again.
            return new SumCalculator(tmlLVInfos);
        }
    }
}
