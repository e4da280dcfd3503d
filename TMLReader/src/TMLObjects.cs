using System.Collections.Generic;

namespace TMLReader
{
	/// <summary>
	/// Base of every object that a TMLObjectReader fills.
	/// </summary>
	public abstract class TMLObject
	{
	}

	/// <summary>
	/// The invoice's head data (Kopfdaten). Texts the file lacks stay "".
	/// </summary>
	public class RechnungInfos : TMLObject
	{
		public string ReNr { get; set; } = "";
		public string ReZahl { get; set; } = "";
		public string ReTyp { get; set; } = "";
		public string Waehrung { get; set; } = "";
		public string WaehrungBez { get; set; } = "";
		public string ReDatum { get; set; } = "";
		public string Leistungszeitraum { get; set; } = "";
		public string LeistungszeitraumBis { get; set; } = "";
		public string SkontoProz { get; set; } = "";
		public string SkontoTage { get; set; } = "";
		public List<Anzahlung> Anzahlungen { get; } = new List<Anzahlung>();
	}

	/// <summary>
	/// One down payment (ReBuch).
	/// </summary>
	public class Anzahlung : TMLObject
	{
		public string Brutto { get; set; } = "";
		public string Netto { get; set; } = "";
		public string USt { get; set; } = "";
		public string UStValue { get; set; } = "";
	}

	/// <summary>
	/// The totals of the bill of quantities.
	/// </summary>
	public class LVInfos : TMLObject
	{
		public string SummeNetto { get; set; } = "";
		public string Nachlass { get; set; } = "";
		public string SummePsch { get; set; } = "";
		public string Zwischensumme { get; set; } = "";
		public string USt { get; set; } = "";
		public string BruttoSumme { get; set; } = "";
	}

	/// <summary>
	/// A party of the invoice: the seller (AN) or the buyer (AG).
	/// </summary>
	public class Firma : TMLObject
	{
		public string Name1 { get; set; } = "";
		public string Name2 { get; set; } = "";
		public string Name3 { get; set; } = "";
		public string Name4 { get; set; } = "";
		public string PLZ { get; set; } = "";
		public string Ort { get; set; } = "";
		public string Strasse { get; set; } = "";
		public string Land { get; set; } = "";
		public string UStIdent { get; set; } = "";
		public string KreditorNr { get; set; } = "";
		public List<Bank> Bank { get; } = new List<Bank>();
	}

	public class Bank : TMLObject
	{
		public string IBAN { get; set; } = "";
		public string Bezeichnung { get; set; } = "";
		public string BIC { get; set; } = "";
		public string BLZ { get; set; } = "";
		public string KontoNr { get; set; } = "";
	}

	/// <summary>
	/// One position of the bill of quantities, with amounts as the file writes them.
	/// </summary>
	public class LVPos : TMLObject
	{
		public string Art { get; set; } = "";
		public string OZ { get; set; } = "";
		public string Menge { get; set; } = "";
		public string Einheit { get; set; } = "";
		public string Kurztext { get; set; } = "";
		public string Langtext { get; set; } = "";
		public string EP { get; set; } = "";
		public string GB { get; set; } = "";
		public string EP110 { get; set; } = "";
		public string Nachlass { get; set; } = "";
		public string SB { get; set; } = "";
		public string SummePsch { get; set; } = "";
	}
}
