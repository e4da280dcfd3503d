// Stand-in for the Konik ZUGFeRD library (io.konik.zugferd): the invoice model that the
// converter fills. Each class keeps what is set; there is no XML or PDF output.
using System;
using System.Collections.Generic;
using java.math;
using java.util;
using com.neovisionaries.i18n;
using io.konik.zugferd.entity;
using io.konik.zugferd.entity.trade;
using io.konik.zugferd.entity.trade.item;
using io.konik.zugferd.profile;
using io.konik.zugferd.unece.codes;
using io.konik.zugferd.unqualified;

namespace io.konik.zugferd
{
	public class Invoice
	{
		private readonly ConformanceLevel _level;
		private Header _header;
		private Trade _trade;

		public Invoice(ConformanceLevel level) { _level = level; }

		public Invoice setHeader(Header header) { _header = header; return this; }
		public Header getHeader() { return _header; }
		public Invoice setTrade(Trade trade) { _trade = trade; return this; }
		public Trade getTrade() { return _trade; }
	}
}

namespace io.konik.zugferd.profile
{
	public enum ConformanceLevel { BASIC }
}

namespace io.konik.zugferd.unece.codes
{
	public enum DocumentCode { _380 }

	public enum TaxCode { VAT }

	public enum Reference { VA }

	/// <summary>A unit with its UN/ECE Recommendation 20 code.</summary>
	public sealed class UnitOfMeasurement
	{
		public static readonly UnitOfMeasurement ARTICLE = new UnitOfMeasurement("C62");
		public static readonly UnitOfMeasurement MILLIMETER = new UnitOfMeasurement("MMT");
		public static readonly UnitOfMeasurement MILLIMETER_SQUARE = new UnitOfMeasurement("MMK");
		public static readonly UnitOfMeasurement METER = new UnitOfMeasurement("MTR");
		public static readonly UnitOfMeasurement METER_SQUARE = new UnitOfMeasurement("MTK");
		public static readonly UnitOfMeasurement METER_CUBIC = new UnitOfMeasurement("MTQ");
		public static readonly UnitOfMeasurement LITRE = new UnitOfMeasurement("LTR");
		public static readonly UnitOfMeasurement LUMP_SUM = new UnitOfMeasurement("LS");
		public static readonly UnitOfMeasurement SET = new UnitOfMeasurement("SET");
		public static readonly UnitOfMeasurement KILOGRAM = new UnitOfMeasurement("KGM");
		public static readonly UnitOfMeasurement TON_METRIC = new UnitOfMeasurement("TNE");
		public static readonly UnitOfMeasurement HOUR = new UnitOfMeasurement("HUR");
		public static readonly UnitOfMeasurement MINUTE = new UnitOfMeasurement("MIN");
		public static readonly UnitOfMeasurement KILOMETER = new UnitOfMeasurement("KMT");
		public static readonly UnitOfMeasurement KILOWATT_HOUR = new UnitOfMeasurement("KWH");
		public static readonly UnitOfMeasurement DAY = new UnitOfMeasurement("DAY");
		public static readonly UnitOfMeasurement WEEK = new UnitOfMeasurement("WEE");
		public static readonly UnitOfMeasurement MONTH = new UnitOfMeasurement("MON");
		public static readonly UnitOfMeasurement PERCENT = new UnitOfMeasurement("P1");
		public static readonly UnitOfMeasurement HECTARE = new UnitOfMeasurement("HAR");
		private static readonly UnitOfMeasurement[] Values =
		{
			ARTICLE, MILLIMETER, MILLIMETER_SQUARE, METER, METER_SQUARE, METER_CUBIC, LITRE, LUMP_SUM, SET, KILOGRAM,
			TON_METRIC, HOUR, MINUTE, KILOMETER, KILOWATT_HOUR, DAY, WEEK, MONTH, PERCENT, HECTARE
		};

		private readonly string _code;

		private UnitOfMeasurement(string code) { _code = code; }

		public string getCode() { return _code; }

		/// <summary>The unit with exactly that code, or null.</summary>
		public static UnitOfMeasurement getByCode(string code)
		{
			// Only the twenty codes in Values are known in this stub, so any other code gives null
			// here, while Konik's UnitOfMeasurement enum lists many more Recommendation 20 codes.
			return Array.Find(Values, u => u._code == code);
		}
	}
}

namespace io.konik.zugferd.unqualified
{
	public class Amount
	{
		private readonly BigDecimal _value;
		private readonly CurrencyCode _currency;

		public Amount(BigDecimal value, CurrencyCode currency)
		{
			_value = value;
			_currency = currency;
		}

		public BigDecimal getValue() { return _value; }
		public CurrencyCode getCurrency() { return _currency; }
	}

	public class Quantity
	{
		private readonly BigDecimal _value;
		private readonly UnitOfMeasurement _unit;

		public Quantity(BigDecimal value, UnitOfMeasurement unit)
		{
			_value = value;
			_unit = unit;
		}

		public BigDecimal getValue() { return _value; }
		public UnitOfMeasurement getUnit() { return _unit; }
	}

	public class Measure
	{
		private string _unitCode;
		private BigDecimal _value;

		public Measure setUnitCode(string unitCode) { _unitCode = unitCode; return this; }
		public Measure setValue(BigDecimal value) { _value = value; return this; }
	}

	/// <summary>A date; its text is the day as yyyyMMdd in the machine's time zone.</summary>
	public abstract class ZfDate
	{
		private readonly Date _date;

		protected ZfDate(Date date) { _date = date; }

		public override string ToString()
		{
			return Date.Epoch.AddMilliseconds(_date.getTime()).ToLocalTime().ToString("yyyyMMdd");
		}
	}

	public class ZfDateDay : ZfDate
	{
		public ZfDateDay(Date date) : base(date) { }
	}
}

namespace io.konik.zugferd.entity
{
	public class Header
	{
		private string _invoiceNumber;
		private DocumentCode _code;
		private ZfDate _issued;
		private string _name;
		private readonly List<Note> _notes = new List<Note>();

		public Header setInvoiceNumber(string invoiceNumber) { _invoiceNumber = invoiceNumber; return this; }
		public string getInvoiceNumber() { return _invoiceNumber; }
		public Header setCode(DocumentCode code) { _code = code; return this; }
		public Header setIssued(ZfDate issued) { _issued = issued; return this; }
		public ZfDate getIssued() { return _issued; }
		public Header setName(string name) { _name = name; return this; }
		public string getName() { return _name; }
		public Header addNote(Note[] notes) { _notes.AddRange(notes); return this; }
	}

	public class Note
	{
		private readonly string _content;

		public Note(string content) { _content = content; }
	}

	public class Address
	{
		private readonly string _postcode;
		private readonly string _lineOne;
		private readonly string _city;
		private readonly CountryCode _country;

		public Address(string postcode, string lineOne, string city, CountryCode country)
		{
			_postcode = postcode;
			_lineOne = lineOne;
			_city = city;
			_country = country;
		}

		public CountryCode getCountry() { return _country; }
	}

	public class TradeParty
	{
		private string _name;
		private Address _address;
		private readonly List<TaxRegistration> _taxRegistrations = new List<TaxRegistration>();

		public TradeParty setName(string name) { _name = name; return this; }
		public string getName() { return _name; }
		public TradeParty setAddress(Address address) { _address = address; return this; }
		public Address getAddress() { return _address; }
		public TradeParty addTaxRegistrations(TaxRegistration[] registrations) { _taxRegistrations.AddRange(registrations); return this; }
	}

	public class TaxRegistration
	{
		private readonly string _id;
		private readonly Reference _scheme;

		public TaxRegistration(string id, Reference scheme)
		{
			_id = id;
			_scheme = scheme;
		}
	}

	public class PaymentMeans
	{
		private CreditorFinancialAccount _payeeAccount;
		private FinancialInstitution _payeeInstitution;

		public PaymentMeans setPayeeAccount(CreditorFinancialAccount account) { _payeeAccount = account; return this; }
		public PaymentMeans setPayeeInstitution(FinancialInstitution institution) { _payeeInstitution = institution; return this; }
	}

	public class CreditorFinancialAccount
	{
		private readonly string _iban;
		private string _proprietaryId;

		public CreditorFinancialAccount(string iban) { _iban = iban; }

		public CreditorFinancialAccount setProprietaryId(string proprietaryId) { _proprietaryId = proprietaryId; return this; }
	}

	public class FinancialInstitution
	{
		private readonly string _bic;
		private string _germanBankleitzahl;
		private string _name;

		public FinancialInstitution(string bic) { _bic = bic; }

		public FinancialInstitution setGermanBankleitzahl(string bankleitzahl) { _germanBankleitzahl = bankleitzahl; return this; }
		public FinancialInstitution setName(string name) { _name = name; return this; }
	}

	public class PaymentTerm
	{
		private ZfDate _due;
		private PaymentDiscountTerms _discount;

		public PaymentTerm setDue(ZfDate due) { _due = due; return this; }
		public PaymentTerm setDiscount(PaymentDiscountTerms discount) { _discount = discount; return this; }
	}

	public class PaymentDiscountTerms
	{
		private Measure _maturityPeriod;
		private BigDecimal _calculationPercent;

		public PaymentDiscountTerms setMaturityPeriod(Measure period) { _maturityPeriod = period; return this; }
		public PaymentDiscountTerms setCalculationPercent(BigDecimal percent) { _calculationPercent = percent; return this; }
	}

	public class Price
	{
		private readonly Amount _amount;

		public Price(Amount amount) { _amount = amount; }

		public Amount getAmount() { return _amount; }
	}

	public class GrossPrice : Price
	{
		public GrossPrice(Amount amount) : base(amount) { }
	}

	public class Product
	{
		private string _name;
		private string _description;

		public Product setName(string name) { _name = name; return this; }
		public string getName() { return _name; }
		public Product setDescription(string description) { _description = description; return this; }
	}

	public class PositionDocument
	{
		private readonly string _positionNumber;

		public PositionDocument(string positionNumber) { _positionNumber = positionNumber; }

		public string getPositionNumber() { return _positionNumber; }
	}
}

namespace io.konik.zugferd.entity.trade
{
	public class Trade
	{
		private Delivery _delivery;
		private readonly List<Item> _items = new List<Item>();
		private Agreement _agreement;
		private Settlement _settlement;

		public Trade setDelivery(Delivery delivery) { _delivery = delivery; return this; }
		public Trade addItem(Item item) { _items.Add(item); return this; }
		public List<Item> getItems() { return _items; }
		public Trade setAgreement(Agreement agreement) { _agreement = agreement; return this; }
		public Agreement getAgreement() { return _agreement; }
		public Trade setSettlement(Settlement settlement) { _settlement = settlement; return this; }
		public Settlement getSettlement() { return _settlement; }
	}

	public class Delivery
	{
		private readonly ZfDate _actualDelivery;

		public Delivery(ZfDate actualDelivery) { _actualDelivery = actualDelivery; }
	}

	public class Agreement
	{
		private TradeParty _buyer;
		private TradeParty _seller;

		public Agreement setBuyer(TradeParty buyer) { _buyer = buyer; return this; }
		public TradeParty getBuyer() { return _buyer; }
		public Agreement setSeller(TradeParty seller) { _seller = seller; return this; }
		public TradeParty getSeller() { return _seller; }
	}

	public class Settlement
	{
		private readonly List<TradeTax> _tradeTax = new List<TradeTax>();
		private CurrencyCode _currency;
		private string _paymentReference;
		private readonly List<PaymentTerm> _paymentTerms = new List<PaymentTerm>();
		private readonly List<PaymentMeans> _paymentMeans = new List<PaymentMeans>();
		private MonetarySummation _monetarySummation;

		public Settlement addTradeTax(TradeTax tax) { _tradeTax.Add(tax); return this; }
		public List<TradeTax> getTradeTax() { return _tradeTax; }
		public Settlement setCurrency(CurrencyCode currency) { _currency = currency; return this; }
		public Settlement setPaymentReference(string reference) { _paymentReference = reference; return this; }
		public Settlement addPaymentTerm(PaymentTerm term) { _paymentTerms.Add(term); return this; }
		public Settlement addPaymentMeans(PaymentMeans means) { _paymentMeans.Add(means); return this; }
		public Settlement setMonetarySummation(MonetarySummation summation) { _monetarySummation = summation; return this; }
		public MonetarySummation getMonetarySummation() { return _monetarySummation; }
	}

	public class TradeTax
	{
		private Amount _calculated;
		private TaxCode _type;
		private Amount _basis;
		private BigDecimal _percentage;

		public TradeTax setCalculated(Amount calculated) { _calculated = calculated; return this; }
		public Amount getCalculated() { return _calculated; }
		public TradeTax setType(TaxCode type) { _type = type; return this; }
		public TaxCode getType() { return _type; }
		public TradeTax setBasis(Amount basis) { _basis = basis; return this; }
		public Amount getBasis() { return _basis; }
		public TradeTax setPercentage(BigDecimal percentage) { _percentage = percentage; return this; }
		public BigDecimal getPercentage() { return _percentage; }
	}

	public class MonetarySummation
	{
		private Amount _lineTotal;
		private Amount _chargeTotal;
		private Amount _allowanceTotal;
		private Amount _taxBasisTotal;
		private Amount _taxTotal;
		private Amount _grandTotal;
		private Amount _totalPrepaid;
		private Amount _duePayable;

		public MonetarySummation setLineTotal(Amount amount) { _lineTotal = amount; return this; }
		public Amount getLineTotal() { return _lineTotal; }
		public MonetarySummation setChargeTotal(Amount amount) { _chargeTotal = amount; return this; }
		public Amount getChargeTotal() { return _chargeTotal; }
		public MonetarySummation setAllowanceTotal(Amount amount) { _allowanceTotal = amount; return this; }
		public Amount getAllowanceTotal() { return _allowanceTotal; }
		public MonetarySummation setTaxBasisTotal(Amount amount) { _taxBasisTotal = amount; return this; }
		public Amount getTaxBasisTotal() { return _taxBasisTotal; }
		public MonetarySummation setTaxTotal(Amount amount) { _taxTotal = amount; return this; }
		public Amount getTaxTotal() { return _taxTotal; }
		public MonetarySummation setGrandTotal(Amount amount) { _grandTotal = amount; return this; }
		public Amount getGrandTotal() { return _grandTotal; }
		public MonetarySummation setTotalPrepaid(Amount amount) { _totalPrepaid = amount; return this; }
		public Amount getTotalPrepaid() { return _totalPrepaid; }
		public MonetarySummation setDuePayable(Amount amount) { _duePayable = amount; return this; }
		public Amount getDuePayable() { return _duePayable; }
	}
}

namespace io.konik.zugferd.entity.trade.item
{
	public class Item
	{
		private Product _product;
		private SpecifiedAgreement _agreement;
		private PositionDocument _position;
		private SpecifiedDelivery _delivery;

		public Item setProduct(Product product) { _product = product; return this; }
		public Product getProduct() { return _product; }
		public Item setAgreement(SpecifiedAgreement agreement) { _agreement = agreement; return this; }
		public SpecifiedAgreement getAgreement() { return _agreement; }
		public Item setPosition(PositionDocument position) { _position = position; return this; }
		public PositionDocument getPosition() { return _position; }
		public Item setDelivery(SpecifiedDelivery delivery) { _delivery = delivery; return this; }
		public SpecifiedDelivery getDelivery() { return _delivery; }
	}

	public class SpecifiedAgreement
	{
		private Price _netPrice;
		private GrossPrice _grossPrice;

		public SpecifiedAgreement setNetPrice(Price price) { _netPrice = price; return this; }
		public Price getNetPrice() { return _netPrice; }
		public SpecifiedAgreement setGrossPrice(GrossPrice price) { _grossPrice = price; return this; }
	}

	public class SpecifiedDelivery
	{
		private readonly Quantity _billedQuantity;

		public SpecifiedDelivery(Quantity billedQuantity) { _billedQuantity = billedQuantity; }

		public Quantity getBilledQuantity() { return _billedQuantity; }
	}
}
