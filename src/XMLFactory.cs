using System.IO;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the config tables: an XML text whose root holds one element per row, the row's fields
/// as attributes. ParseXML gives the root; comments and blank text are left out so every child is
/// a row.
/// </summary>
public class XMLFactory {

	public static XmlNode ParseXML(string xml) {
		XmlDocument doc = new XmlDocument();
		if (!string.IsNullOrEmpty(xml)) {
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreComments = true;
			settings.IgnoreWhitespace = true;
			settings.IgnoreProcessingInstructions = true;
			settings.DtdProcessing = DtdProcessing.Ignore;
			try {
				using (XmlReader reader = XmlReader.Create(new StringReader(xml.Trim('\uFEFF', ' ', '\r', '\n', '\t')), settings)) {
					doc.Load(reader);
				}
			} catch (XmlException e) {
				Debug.LogError("[XMLFactory.ParseXML] " + e.Message);
				doc = new XmlDocument();
			}
		}
		// An empty or unreadable table gives an empty root: no rows.
		if (doc.DocumentElement == null) doc.AppendChild(doc.CreateElement("data"));
		return doc.DocumentElement;
	}

} // XMLFactory
