/*
 * Loads one image format from XML: it reads the name, icon, format and selection flag from the
 * current element's attributes, then walks the child nodes. Each non-blank text node is stored in
 * the parameters dictionary under the dash-joined path of the open element names. Reading stops
 * after the closing ImageFormat tag at depth 1.
 */
using System;
using System.Collections;
using System.Xml;

namespace adapter.Media
{
	class ImageFormat : MediaFormat
	{
        internal void ParseXMLReader(XmlTextReader reader)
		{
			name = reader.GetAttribute("name");
			iconFileName = reader.GetAttribute("image");
			format = reader.GetAttribute("format");
			// int.Parse throws if "select" is missing or not a number; only the value 1 marks the
			// format selected.
			selected = (int.Parse(reader.GetAttribute("select")) == 1);
		    read(reader);
		}

	    private void read(XmlTextReader reader) {

	        bool done = false;
	        while (!done && reader.Read()) {
	            switch (reader.NodeType) {
	                case XmlNodeType.Element:
	                    // The key is rebuilt from every open element name, so the names Size then
	                    // Width give "Size-Width".
	                    nodeKey = "";
	                    nodeNames.Add(reader.Name);
	                    for (int i = 0; i < nodeNames.Count; i++) {
	                        if (nodeKey.Length > 0) nodeKey += "-";
	                        nodeKey += nodeNames[i];
	                    }
	                    handleElement(reader);
	                    // A self-closing element has no end tag, so its name leaves the path here.
	                    if (reader.IsEmptyElement) nodeNames.RemoveAt(nodeNames.Count - 1);
	                    break;
	                case XmlNodeType.Text:
	                    handleText(reader);
	                    break;
	                case XmlNodeType.EndElement:
	                    if (nodeNames.Count > 0) nodeNames.RemoveAt(nodeNames.Count - 1);
	                    if (reader.Depth == 1 && reader.Name == "ImageFormat")
                            done = true;
	                    break;
	                case XmlNodeType.Attribute:
	                    break;
	            }
	        }
        }

	    private void handleElement(XmlTextReader reader) {
	    }

	    private void handleText(XmlTextReader reader) {
	        object storedValue =null;
	        string text = reader.Value;

	        if (text.Trim().Length == 0)
	            return;

	        // A repeated key adds the text to its existing list, but a value that is not an
	        // ArrayList leaves the text unstored.
	        if (parameters.TryGetValue(nodeKey, out storedValue) == true) {
	            if (storedValue is ArrayList)
	                ((ArrayList) storedValue).Add(text);
	        }
	        else {
	            ArrayList values = new ArrayList();
	            values.Add(text);
	            parameters.Add(nodeKey, values);
	        }
	    }
	}
}
