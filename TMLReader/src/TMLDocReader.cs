using System;
using System.Collections.Generic;
using System.Xml;

namespace TMLReader
{
	/// <summary>
	/// Reads a TML invoice (root element Rechnung) into ReInfos, AN, AG, LVInfos and LVPosList.
	/// </summary>
	public class TMLDocReader
	{
		private string _filePath;

		public TMLDocReader(string filePath)
		{
			_filePath = filePath;
		}

		public RechnungInfos ReInfos { get; } = new RechnungInfos();
		public Firma AN { get; } = new Firma();
		public Firma AG { get; } = new Firma();
		public LVInfos LVInfos { get; } = new LVInfos();
		public List<LVPos> LVPosList { get; } = new List<LVPos>();

		/// <summary>
		/// Hands each section's start tag to its object reader, which returns after the section's
		/// end tag. Gives false, without throwing, for a missing or not well-formed file.
		/// </summary>
		public bool ReadTMLFile()
		{
			try
			{
				using (XmlReader reader = XmlReader.Create(_filePath))
				{
					while (reader.Read())
					{
						if (reader.NodeType != XmlNodeType.Element)
						{
							continue;
						}
						switch (reader.Name)
						{
							case "Kopfdaten":
								new TMLObjectReaderReInfos(ReInfos).Read(reader);
								break;
							case "AN":
								new TMLObjectReaderFirma(AN).Read(reader);
								break;
							case "AG":
								new TMLObjectReaderFirma(AG).Read(reader);
								break;
							case "LVInfos":
								new TMLObjectReaderLVInfos(LVInfos).Read(reader);
								break;
							case "LVPos":
								// Nested positions are read by this position's reader.
								new TMLObjectReaderLVPos(new LVPos(), LVPosList).Read(reader);
								break;
						}
					}
				}
				return true;
			}
			catch (Exception ex) when (ex is System.IO.IOException || ex is XmlException)
			{
				return false;
			}
		}
	}
}
