/*
 * Builds a BASIC-level ZUGFeRD invoice from the TML data exposed by the base class's `_tmlReader`.
 * `Convert` resolves the currency first, because every `Amount` built later reads it. It then
 * fills the delivery date, line items, header, buyer/seller agreement and settlement, in that
 * order, and attaches the trade to `Invoice`. Any exception makes it return false. Settlement
 * totals mix raw TML summary fields with VAT, charge and discount values that a `SumCalculator`
 * derives from the same `LVInfos`.
 */
using System;
using System.Collections.Generic;
using TMLReader;
using io.konik.zugferd;
using io.konik.zugferd.entity;
using io.konik.zugferd.entity.trade;
using io.konik.zugferd.unqualified;
using io.konik.zugferd.unece.codes;
using io.konik.zugferd.entity.trade.item;
using io.konik.zugferd.profile;
using com.neovisionaries.i18n;

namespace TMLToZugFerdConverter
{
    public class ConverterBasic : Converter
    {
        /// <summary>
        /// Buyer party, filled from `_tmlReader.AG` by `ConvertTradeAgreement`. It is created once
        /// in the constructor and reused on every `Convert` call instead of being recreated.
        /// </summary>
        private TradeParty tradePartyAG;
        /// <summary>
        /// Seller party, filled from `_tmlReader.AN`, which is also the source of the bank accounts
        /// put into the settlement.
        /// </summary>
        private TradeParty tradePartyAN;
        /// <summary>
        /// Set by `GetReCurrency` at the start of `Convert` and read by `GetAgreement` and every
        /// `GetAmount` overload, so it must be resolved before any of them run.
        /// </summary>
        private CurrencyCode _ReCurrency;

        public ConverterBasic(TMLDocReader sourceTML) : base(sourceTML)
        {
            tradePartyAG = new TradeParty();
            tradePartyAN = new TradeParty();
        }

        /// <summary>
        /// Fixes the conformance level of the invoice this converter fills to BASIC.
        /// </summary>
        protected override void OnInvoiceInit()
        {
            Invoice = new Invoice(ConformanceLevel.BASIC);
        }

        public override bool Convert()
        {
			bool result = false;
			try
			{
				// Must come first: items, taxes and totals all build `Amount` objects from
				// `_ReCurrency`.
				GetReCurrency();
				Trade trade = new Trade();
				trade.setDelivery(new Delivery(ConvertTMLDate(GetDeliveryDate())));
				ConvertItems(trade);
				Invoice.setHeader(ConvertHeader());
				trade.setAgreement(ConvertTradeAgreement());
				trade.setSettlement(ConvertSettlement());
				Invoice.setTrade(trade);
				result = true;
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
        }

        /// <summary>
        /// Picks the first non-empty value in this order: `LeistungszeitraumBis`, then
        /// `Leistungszeitraum`, then `ReDatum`. A null field counts as empty because the lifted
        /// comparison `?.Length &gt; 0` is false. Example: `LeistungszeitraumBis` null and
        /// `Leistungszeitraum` "01.03.2020" gives "01.03.2020".
        /// </summary>
        private string GetDeliveryDate()
        {
            if (_tmlReader.ReInfos.LeistungszeitraumBis?.Length > 0)
            {
                return _tmlReader.ReInfos.LeistungszeitraumBis;
            }
            if (_tmlReader.ReInfos.Leistungszeitraum?.Length > 0)
            {
                return _tmlReader.ReInfos.Leistungszeitraum;
            }
            return _tmlReader.ReInfos.ReDatum;
        }

        /// <summary>
        /// Falls back to `WaehrungBez` only when converting `Waehrung` gives null. If both fail,
        /// `_ReCurrency` stays null and is still used for every amount.
        /// </summary>
        private void GetReCurrency()
        {
            _ReCurrency = ConvertCurrency(_tmlReader.ReInfos.Waehrung);
            if (_ReCurrency == null)
            {
                _ReCurrency = ConvertCurrency(_tmlReader.ReInfos.WaehrungBez);
            }
        }

        /// <summary>
        /// Only positions accepted by `CanAddPos` become items. Each item carries short and long
        /// text, prices, the `OZ` position and a quantity built from `Menge` in unit `Einheit`.
        /// </summary>
        protected void ConvertItems(Trade trade)
        {
			foreach (LVPos current in _tmlReader.LVPosList)
			{
				if (CanAddPos(current))
				{
					Item item = new Item();
					item.setProduct(new Product().setName(current.Kurztext).setDescription(current.Langtext));
					item.setAgreement(GetAgreement(current));
					item.setPosition(new PositionDocument(current.OZ));
					item.setDelivery(new SpecifiedDelivery(new Quantity(ConvertTMLDecimal(current.Menge), ConvertUnit(current.Einheit))));
					trade.addItem(item);
				}
			}
        }

        /// <summary>
        /// Net price comes from `EP` and gross price from `GB`. Any exception returns null, and
        /// that null is handed to `setAgreement` unchanged.
        /// </summary>
        private SpecifiedAgreement GetAgreement(LVPos Position)
        {
			try
			{
				SpecifiedAgreement _agreement = new SpecifiedAgreement();
				_agreement.setNetPrice(new Price(new Amount(ConvertTMLDecimal(Position.EP), _ReCurrency)));
				_agreement.setGrossPrice(new GrossPrice(new Amount(ConvertTMLDecimal(Position.GB), _ReCurrency)));
				return _agreement;
			}
			catch (Exception)
			{
				return null;
			}
        }

        protected global::io.konik.zugferd.entity.Header ConvertHeader()
        {
            global::io.konik.zugferd.entity.Header header = new global::io.konik.zugferd.entity.Header();
            header.setInvoiceNumber(_tmlReader.ReInfos.ReNr);
            // 380 is the UNECE document type code for a commercial invoice.
            header.setCode(global::io.konik.zugferd.unece.codes.DocumentCode._380);
            header.setIssued(ConvertTMLDate(_tmlReader.ReInfos.ReDatum));
            // The header name is derived from `ReTyp`, the same field that decides prepaid
            // handling in `ConvertSettlement`.
            header.setName(ConvertTMLReTyp(_tmlReader.ReInfos.ReTyp));
            header.addNote(new Note[] { new Note("Generiert durch den ZUGFeRD-Konverter.") });

            return header;
        }

        /// <summary>
        /// Adds a single VAT tax entry, with its amount from `SumCalculator` and its basis from
        /// `Zwischensumme`. Payment terms and one payment means per seller bank follow, then the
        /// monetary summation.
        /// </summary>
        protected Settlement ConvertSettlement()
        {
            SumCalculator sumcalc = new SumCalculator(_tmlReader.LVInfos);
            Settlement settlement = new Settlement();
            settlement.addTradeTax(new TradeTax().setCalculated(GetAmount(sumcalc.VatValue)).setType(TaxCode.VAT).setBasis(GetAmount(_tmlReader.LVInfos.Zwischensumme)).setPercentage(ConvertTMLDecimal(_tmlReader.LVInfos.USt)));

            settlement.setCurrency(_ReCurrency);
            // The invoice number doubles as the payment reference.
            settlement.setPaymentReference(_tmlReader.ReInfos.ReNr);

            foreach (PaymentTerm pterm in GetPaymentTerms())
            {
                settlement.addPaymentTerm(pterm);
            }

            foreach (Bank bank in _tmlReader.AN.Bank)
            {
                PaymentMeans paymentInfo = new PaymentMeans();
                paymentInfo.setPayeeAccount(new CreditorFinancialAccount(bank.IBAN).setProprietaryId(bank.KontoNr));

                paymentInfo.setPayeeInstitution(new FinancialInstitution(bank.BIC).setGermanBankleitzahl(bank.BLZ).setName(bank.Bezeichnung));

                settlement.addPaymentMeans(paymentInfo);
            }

            // Line total is `SummeNetto`, tax basis is `Zwischensumme` and grand total is
            // `BruttoSumme`, while charge, allowance and tax come from the calculator. An unset
            // calculator value yields a zero amount.
            MonetarySummation summation = new MonetarySummation();
            summation.setLineTotal(GetAmount(_tmlReader.LVInfos.SummeNetto));
            summation.setChargeTotal(GetAmount(sumcalc.Charge));
            summation.setAllowanceTotal(GetAmount(sumcalc.Discount));

            summation.setTaxBasisTotal(GetAmount(_tmlReader.LVInfos.Zwischensumme));
            summation.setTaxTotal(GetAmount(sumcalc.VatValue));
            summation.setGrandTotal(GetAmount(_tmlReader.LVInfos.BruttoSumme));

            // Only `ReTyp` "2" or "6" sets the prepaid and due amounts; any other value leaves
            // them unset.
            switch (_tmlReader.ReInfos.ReTyp)
            {
                case "2":
                case "6":
                    SetPrepaid(summation);
                    break;
            }

            settlement.setMonetarySummation(summation);

            return settlement;
        }

        /// <summary>
        /// Returns an empty list unless both `SkontoTage` and `SkontoProz` are non-empty. Only in
        /// that case are the due term (due on `ReDatum`) and then the discount term added.
        /// </summary>
        private ICollection<PaymentTerm> GetPaymentTerms()
        {
            ICollection<PaymentTerm> lst = new List<PaymentTerm>();
            PaymentTerm dueTerm = new PaymentTerm();
            dueTerm.setDue(ConvertTMLDate(_tmlReader.ReInfos.ReDatum));

            if (_tmlReader.ReInfos.SkontoTage.Length > 0 && _tmlReader.ReInfos.SkontoProz.Length > 0)
            {
                PaymentTerm discountTerm = new PaymentTerm();

                PaymentDiscountTerms discount = new PaymentDiscountTerms();
                discountTerm.setDiscount(discount);

                io.konik.zugferd.unqualified.Measure maturityPeriod = new io.konik.zugferd.unqualified.Measure();
                // "DAY" makes the maturity period count days, taken from `SkontoTage`.
                maturityPeriod.setUnitCode("DAY");
                maturityPeriod.setValue(ConvertTMLDecimal(_tmlReader.ReInfos.SkontoTage));
                discount.setMaturityPeriod(maturityPeriod);

                discount.setCalculationPercent(ConvertTMLDecimal(_tmlReader.ReInfos.SkontoProz));

                lst.Add(dueTerm);
                lst.Add(discountTerm);
            }

            return lst;
        }

        /// <summary>
        /// Adds up `Brutto` of every `Anzahlung` and subtracts the sum from `BruttoSumme`. Example:
        /// 1190 with payments of 500 and 200 gives prepaid 700 and due 490. Unparsable values count
        /// as 0, and an exception is printed, leaving the summation without these fields.
        /// </summary>
        private void SetPrepaid(MonetarySummation monetarySum)
        {
			decimal total;
        	decimal due;

            if (_tmlReader.ReInfos.Anzahlungen.Count != 0)
            {
                try
                {
                    total = 0M;

					foreach (Anzahlung current in _tmlReader.ReInfos.Anzahlungen)
					{
						total = decimal.Add(total, SumCalculator.ParseTMLString(current.Brutto));
					}
                    due = decimal.Subtract(SumCalculator.ParseTMLString(_tmlReader.LVInfos.BruttoSumme), total);
                    monetarySum.setTotalPrepaid(GetAmount(total));
                    monetarySum.setDuePayable(GetAmount(due));
                }
                catch (Exception exception)
                {
                    Console.WriteLine(exception.Message);
                }
            }
        }


        /// <summary>
        /// String input goes through `ConvertTMLDecimal` before wrapping.
        /// </summary>
        private Amount GetAmount(string tmlValue)
        {
            return new Amount(ConvertTMLDecimal(tmlValue), _ReCurrency);
        }

        /// <summary>
        /// The decimal is passed through `double` to build the `BigDecimal`.
        /// </summary>
        private Amount GetAmount(decimal tmlValue)
        {
            return new Amount(new java.math.BigDecimal(System.Convert.ToDouble(tmlValue)), _ReCurrency);
        }

        private Amount GetAmount(java.math.BigDecimal tmlValue)
        {
            return new Amount(tmlValue, _ReCurrency);
        }

        /// <summary>
        /// Name, address and tax registration come from the given `Firma`. Any exception is
        /// swallowed, leaving whatever was set before it.
        /// </summary>
        protected void ConvertTradeParty(TradeParty party, Firma company, bool TaxRegistrationIsRequired)
        {
			try
			{
				string name = GetTradePartyName(company);

				// The null check only covers PLZ; a null company throws on the next access and
				// the catch below leaves the party empty.
				party.setAddress(new Address(company == null ? string.Empty : company.PLZ, company.Strasse, company.Ort, ConvertCountry(company.Land)));
				party.setName(name);

				// `Reference.VA` marks a VAT identification number. The seller always gets one,
				// the buyer only when `UStIdent` is non-empty; `|` evaluates `UStIdent.Length` in
				// both cases.
				if (TaxRegistrationIsRequired | company.UStIdent.Length > 0)
				{
					party.addTaxRegistrations(new TaxRegistration[] { new TaxRegistration(company.UStIdent, Reference.VA) });
				}

			}

			catch (Exception)
			{
			}
        }

        /// <summary>
        /// AG becomes the buyer and AN the seller, with a tax registration required only for AN.
        /// Errors are printed and the agreement is returned as far as it got.
        /// </summary>
        protected global::io.konik.zugferd.entity.trade.Agreement ConvertTradeAgreement()
        {
            global::io.konik.zugferd.entity.trade.Agreement agreement = new global::io.konik.zugferd.entity.trade.Agreement();
			try
			{
				ConvertTradeParty(tradePartyAG, _tmlReader.AG, false);
				ConvertTradeParty(tradePartyAN, _tmlReader.AN, true);

				agreement.setBuyer(tradePartyAG);
				agreement.setSeller(tradePartyAN);

            }
            catch(Exception ex)
            {
				Console.WriteLine("Fehler: " + ex.Message);
			}
            return agreement;
        }
    }
}
