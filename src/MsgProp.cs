/// <summary>
/// One message of the message table: a title and a content whose "{0}", "{1}"... marks take the
/// values given when it is shown.
/// </summary>
public class MsgProp {
	public string id;
	public string Title;
	public string Content;

	/// <summary>
	/// The content with "{n}" replaced by vals[n]; marks without a value stay as they are, so a
	/// caller may still fill them with string.Format.
	/// </summary>
	public string GetMsgContent(string[] vals) {
		string s = Content ?? string.Empty;
		if (vals == null) return s;
		for (int n = 0; n < vals.Length; n++) {
			s = s.Replace("{" + n + "}", vals[n] ?? string.Empty);
		}
		return s;
	}
}
