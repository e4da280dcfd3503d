/*
 * Fills invoice data objects from nested XML elements. Each reader walks the children of the
 * element the XmlReader is on, and a subclass copies each known child's text into a field through
 * ReadText. A nested element such as ReBuch, Bank or LVPos starts a new reader on the same
 * XmlReader. That reader consumes the element up to its end tag and then hands control back to the
 * parent's loop. Every LVPos reader, nested or not, appends its position to one shared flat list.
 * Kurztext and Langtext may hold RTF, which is turned into plain text through a RichTextBox that
 * each reader creates on demand and disposes after its element.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

namespace TMLReader
{
	internal abstract class TMLObjectReader
	{
		private TMLObject _destinationObject;
		/// <summary>
		/// Created by InitRTF on the first RTF text and disposed at the end of Read, so it lives
		/// for one element at most.
		/// </summary>
		private RichTextBox _rtb;
		
		public TMLObjectReader(TMLObject destinationObject)
		{
			_destinationObject = destinationObject;
		}
		
		/// <summary>
		/// Call this with the reader on the start tag of the element to consume. It returns with
		/// the reader on that element's end tag, or where it was if the element is empty. If the
		/// input ends first, the loop stops when reader.Read returns false.
		/// </summary>
		public void Read(XmlReader reader)
		{
			if (reader.NodeType == XmlNodeType.Element && reader.IsEmptyElement)
			{
				return;
			}
			string name = reader.Name;
			// An element that OnElementFound ignores is not skipped, so its own child elements
			// still reach OnElementFound. A nested element with the same name, such as LVPos
			// inside LVPos, is consumed by its child reader, and this loop never sees its end tag.
			while (reader.Read()) {
				if (reader.NodeType == XmlNodeType.Element)
				{
					OnElementFound(reader);
				}
				else {
					if (reader.NodeType == XmlNodeType.EndElement)
					{
						if (reader.Name == name)
						{
							break;
						}
					}
				}
			}
			// Each nested reader disposes its own RichTextBox. This one only covers texts
			// converted while reading this element's direct children.
			if (this._rtb != null)
			{
				this._rtb.Dispose();
				this._rtb = null;
			}
		}
		
		/// <summary>
		/// Called with the reader on a child's start tag. Implementations may move it forward with
		/// ReadText or a nested Read, and the loop carries on from wherever they leave it.
		/// </summary>
		protected abstract void OnElementFound(XmlReader reader);
		
		/// <summary>
		/// Returns only the element's first child node, and only when that node is text. A CDATA
		/// section, comment or child element gives "", as do an empty element, a reader not on an
		/// element, and an immediate end tag. The reader is left on that first child node, so the
		/// next loop step reaches the element's end tag.
		/// </summary>
		protected string ReadText(XmlReader reader)
		{
			if (reader.NodeType != XmlNodeType.Element || reader.IsEmptyElement)
			{
				return "";
			}
			else {
				reader.Read();
				string text = "";
				switch (reader.NodeType)
				{
					case XmlNodeType.Text:
						text = reader.Value;
						// Undoes a second level of escaping. For example, text stored as "A
						// &amp;amp; B" arrives here as "A &amp; B" and becomes "A & B".
						text = text.Replace("&amp;", "&");
						break;
					case XmlNodeType.EndElement:
						return "";
				}
				return text;
			}
		}
		
		protected string ConvertRTF2ANSI(string text)
		{
			string result;
			// Only text that begins with "{\rtf" goes through the RichTextBox. Plain text such as
			// "Mauerwerk" comes back unchanged, and "" gives "".
			if (text.StartsWith("{\\rtf"))
			{
				this.InitRTF();
				this._rtb.Rtf = text;
				// RichTextBox.Text separates lines with "\n" only. For example, "a\nb" becomes "a",
				// Environment.NewLine, "b".
				result = this._rtb.Text.Replace("\n", Environment.NewLine);
			}
			else {
				result = text;
			}
			return result;
		}
		
		/// <summary>
		/// One RichTextBox is created on first use and reused for every later RTF text this reader
		/// converts, until Read disposes of it at the element's end.
		/// </summary>
		private void InitRTF()
		{
			if (this._rtb == null)
			{
				this._rtb = new RichTextBox();
			}
		}
	}

	/// <summary>
	/// Maps the invoice header elements onto RechnungInfos. Unknown names are ignored, and the
	/// later of two equal elements overwrites the first.
	/// </summary>
	internal class TMLObjectReaderReInfos : TMLObjectReader
	{
		private RechnungInfos _ReInfos;
		public TMLObjectReaderReInfos(RechnungInfos destinationObject) : base(destinationObject)
		{
			_ReInfos = destinationObject;
		}
		protected override void OnElementFound (XmlReader reader)
		{
			string elementName = reader.Name;
			if (elementName == null)
			{
				return;
			}
			if ((elementName == "ReNr"))
			{
				_ReInfos.ReNr = ReadText(reader);
			}
			else if ((elementName == "ReZahl"))
			{
				this._ReInfos.ReZahl = this.ReadText(reader);
			}
			else if ((elementName == "ReTyp"))
			{
				this._ReInfos.ReTyp = this.ReadText(reader);
			}
			else if ((elementName == "Wae"))
			{
				this._ReInfos.Waehrung = this.ReadText(reader);
			}
			else if ((elementName == "WaeBez"))
			{
				this._ReInfos.WaehrungBez = this.ReadText(reader);
			}
			else if ((elementName == "ReDatum"))
			{
				this._ReInfos.ReDatum = this.ReadText(reader);
			}
			else if ((elementName == "Leistungzr"))
			{
				this._ReInfos.Leistungszeitraum = this.ReadText(reader);
			}
			else if ((elementName == "LeistungzrBis"))
			{
				this._ReInfos.LeistungszeitraumBis = this.ReadText(reader);
			}
			else if ((elementName == "SkProz"))
			{
				this._ReInfos.SkontoProz = this.ReadText(reader);
			}
			else if ((elementName == "SkTage"))
			{
				this._ReInfos.SkontoTage = this.ReadText(reader);
			}
			else if ((elementName == "ReBuch"))
			{
				// Each ReBuch element becomes its own Anzahlung, added in document order. Its
				// children, such as ReBetragBrutto, are read by the nested reader and never reach
				// this method.
				Anzahlung anzahlung = new Anzahlung();
				TMLObjectReaderAnzahlung anzahlungReader = new TMLObjectReaderAnzahlung(anzahlung);
				anzahlungReader.Read(reader);
				this._ReInfos.Anzahlungen.Add(anzahlung);
			}
		}
	}

	/// <summary>
	/// Fills one Anzahlung from the children of a single ReBuch element. Any other element name is
	/// ignored.
	/// </summary>
	internal class TMLObjectReaderAnzahlung : TMLObjectReader
	{
		private Anzahlung _anzahlung;
		public TMLObjectReaderAnzahlung(Anzahlung anzahlung) : base(anzahlung)
		{
			_anzahlung = anzahlung;
		}
		protected override void OnElementFound (XmlReader reader)
		{
			string elementName = reader.Name;
			if (elementName == null)
			{
				return;
			}
			if ((elementName == "ReBetragBrutto"))
			{
				_anzahlung.Brutto = ReadText(reader);
			}
			else if ((elementName == "ReBetragNetto"))
			{
				_anzahlung.Netto = ReadText(reader);
			}
			else if ((elementName == "USt"))
			{
				_anzahlung.USt = ReadText(reader);
			}
			else if ((elementName == "UStValue"))
			{
				_anzahlung.UStValue = ReadText(reader);
			}
		}
	}

	internal class TMLObjectReaderLVInfos : TMLObjectReader
	{
		private LVInfos _LVInfos;
		public TMLObjectReaderLVInfos(LVInfos destinationObject) : base(destinationObject)
		{
			_LVInfos = destinationObject;
		}
		protected override void OnElementFound (XmlReader reader)
		{
			string elementName = reader.Name;
			if (elementName == null)
			{
				return;
			}
			if ((elementName == "Summe"))
			{
				_LVInfos.SummeNetto = ReadText(reader);
			}
			else if ((elementName == "Nachlass"))
			{
				_LVInfos.Nachlass = ReadText(reader);
			}
			else if ((elementName == "SummePsch"))
			{
				_LVInfos.SummePsch = ReadText(reader);
			}
			else if ((elementName == "SB"))
			{
				// The element SB is stored as Zwischensumme.
				_LVInfos.Zwischensumme = ReadText(reader);
			}
			else if ((elementName == "USt"))
			{
				_LVInfos.USt = ReadText(reader);
			}
			else if ((elementName == "BruttoSumme"))
			{
				_LVInfos.BruttoSumme = ReadText(reader);
			}
		}
	}

	/// <summary>
	/// Maps the company and address elements onto Firma. Bank elements are read into separate Bank
	/// objects.
	/// </summary>
	internal class TMLObjectReaderFirma : TMLObjectReader
	{
		private Firma _Firma;
		public TMLObjectReaderFirma(Firma destinationObject) : base(destinationObject)
		{
			_Firma = destinationObject;
		}
		protected override void OnElementFound (XmlReader reader)
		{
			string elementName = reader.Name;
			if (elementName == null)
			{
				return;
			}
			if ((elementName == "Name1"))
			{
				_Firma.Name1 = ReadText(reader);
			}
			else if ((elementName == "Name2"))
			{
				this._Firma.Name2 = this.ReadText(reader);
			}
			else if ((elementName == "Name3"))
			{
				this._Firma.Name3 = this.ReadText(reader);
			}
			else if ((elementName == "Name4"))
			{
				this._Firma.Name4 = this.ReadText(reader);
			}
			else if ((elementName == "PLZ"))
			{
				this._Firma.PLZ = this.ReadText(reader);
			}
			else if ((elementName == "Ort"))
			{
				this._Firma.Ort = this.ReadText(reader);
			}
			else if ((elementName == "Strasse"))
			{
				this._Firma.Strasse = this.ReadText(reader);
			}
			else if ((elementName == "LandBez"))
			{
				this._Firma.Land = this.ReadText(reader);
			}
			else if ((elementName == "UStIdent"))
			{
				this._Firma.UStIdent = this.ReadText(reader);
			}
			else if ((elementName == "KreditorNr") || (elementName == "DebitorNr"))
			{
				this._Firma.KreditorNr = this.ReadText(reader);
			}
			else if ((elementName == "Bank"))
			{
				// Each Bank element adds one entry, so a company with two accounts ends up with
				// two items in Firma.Bank, in document order.
				Bank bank = new Bank();
				TMLObjectReaderBank bankReader = new TMLObjectReaderBank(bank);
				bankReader.Read(reader);
				this._Firma.Bank.Add(bank);
			}
		}
	}

	internal class TMLObjectReaderBank : TMLObjectReader
	{
		private Bank _Bank;
		public TMLObjectReaderBank(Bank destinationObject) : base(destinationObject)
		{
			this._Bank = destinationObject;
		}
		protected override void OnElementFound(XmlReader reader)
		{
			string elementName = reader.Name;
			if (elementName == null)
			{
				return;
			}
			if ((elementName == "IBAN"))
			{
				_Bank.IBAN = ReadText(reader);
			}
			else if ((elementName == "Bez"))
			{
				this._Bank.Bezeichnung = this.ReadText(reader);
			}
			else if ((elementName == "BIC"))
			{
				this._Bank.BIC = this.ReadText(reader);
			}
			else if ((elementName == "BLZ"))
			{
				this._Bank.BLZ = this.ReadText(reader);
			}
			else if ((elementName == "KontoNr"))
			{
				this._Bank.KontoNr = this.ReadText(reader);
			}
		}
	}

	/// <summary>
	/// Each LVPos element becomes one LVPos object. Nesting is flattened into one list.
	/// </summary>
	internal class TMLObjectReaderLVPos : TMLObjectReader
	{
		private LVPos _LVPos;

		/// <summary>
		/// The same list instance is passed down to every nested LVPos reader.
		/// </summary>
		private IList<LVPos> _ListOfLVPos;
		public TMLObjectReaderLVPos(LVPos destinationObject, IList<LVPos> ListOfLVPos) : base(destinationObject)
		{
			this._LVPos = destinationObject;
			this._ListOfLVPos = ListOfLVPos;
			// The position is added before its elements are read. The list is therefore in
			// start-tag order: for an LVPos A containing an LVPos B, the list is [A, B], even
			// though B is finished first.
			ListOfLVPos.Add(this._LVPos);
		}
		/// <summary>
		/// An element whose name matches none of the names below but that carries type="0" is
		/// skipped together with everything inside it. Other unknown elements are not skipped, so
		/// their children still reach this method.
		/// </summary>
		protected override void OnElementFound (XmlReader reader)
		{
			string elementName = reader.Name;
			if (elementName == null)
			{
				if ((reader.GetAttribute("type") == "0"))
				{
					reader.ReadSubtree().Close();
				}
				return;
			}
			if ((elementName == "Art"))
			{
				_LVPos.Art = ReadText(reader);
			}
			else if ((elementName == "OZ"))
			{
				_LVPos.OZ = ReadText(reader);
			}
			else if ((elementName == "Menge"))
			{
				_LVPos.Menge = ReadText(reader);
			}
			else if ((elementName == "Einheit"))
			{
				_LVPos.Einheit = ReadText(reader);
			}
			else if ((elementName == "Kurztext"))
			{
				// Text is unescaped by ReadText first and then, if it is RTF, reduced to plain
				// text with Environment.NewLine line breaks.
				_LVPos.Kurztext = ConvertRTF2ANSI(ReadText(reader));
			}
			else if ((elementName == "Langtext"))
			{
				_LVPos.Langtext = ConvertRTF2ANSI(ReadText(reader));
			}
			else if ((elementName == "EP"))
			{
				_LVPos.EP = ReadText(reader);
			}
			else if ((elementName == "GB"))
			{
				_LVPos.GB = ReadText(reader);
			}
			else if ((elementName == "EP110"))
			{
				_LVPos.EP110 = ReadText(reader);
			}
			else if ((elementName == "Nachlass"))
			{
				_LVPos.Nachlass = ReadText(reader);
			}
			else if ((elementName == "SB"))
			{
				_LVPos.SB = ReadText(reader);
			}
			else if ((elementName == "SummePsch"))
			{
				_LVPos.SummePsch = ReadText(reader);
			}
			else if ((elementName == "LVPos"))
			{
				// No Add is needed here, because the child reader's constructor appends childPos
				// to the shared list.
				LVPos childPos = new LVPos();
				TMLObjectReaderLVPos childReader = new TMLObjectReaderLVPos(childPos, this._ListOfLVPos);
				childReader.Read(reader);
			}
			else if ((reader.GetAttribute("type") == "0"))
			{
				// Leaves the reader on the element's end tag (or on an empty element), so the
				// caller's Read moves on to the next sibling and drops nothing.
				reader.ReadSubtree().Close();
			}
		}
	}
}
