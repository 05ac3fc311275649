using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The reward table (xml/rwd), read on first use: one row a reward, by id.
/// </summary>
public class RwdMng {

	private const string RWD_XML = "xml/rwd";

	private static SortedDictionary<int, RwdXMLData> rwds;

	// rows: <rwd id="1" type="1" val="500" item_id="" name="..."/>
	private static SortedDictionary<int, RwdXMLData> Rwds {
		get {
			if (rwds == null) {
				rwds = new SortedDictionary<int, RwdXMLData>();
				XmlNode root = XMLFactory.ParseXML(Store.i.GetRes<string>(RWD_XML));
				foreach (XmlNode row in root.ChildNodes) {
					if (row.Attributes == null) continue;
					RwdXMLData d = new RwdXMLData();
					foreach (XmlAttribute a in row.Attributes) {
						switch (a.Name) {
						case "id": d.id = CommonUtils.ParseInt(a.Value); break;
						case "type": d.type = CommonUtils.ParseInt(a.Value); break;
						case "val": d.val = CommonUtils.ParseInt(a.Value); break;
						case "item_id": d.itemId = a.Value; break;
						case "name": d.name = a.Value; break;
						}
					}
					rwds[d.id] = d;
				}
			}
			return rwds;
		}
	}

	/// <summary>The reward with that id, or null.</summary>
	public static RwdXMLData GetData(int id) {
		RwdXMLData d;
		return Rwds.TryGetValue(id, out d) ? d : null;
	}

	/// <summary>Every reward, in id order.</summary>
	public static List<RwdXMLData> GetAll() {
		return new List<RwdXMLData>(Rwds.Values);
	}
}
