/*
 * Reads one AudioFormat element from an XML stream into a named format with a flat table of text
 * values, then answers typed queries against that table. ParseXMLReader copies the element's
 * attributes into fields and hands the reader to read, which walks the child nodes while keeping a
 * stack of open element names in nodeNames. On each start tag nodeKey is rebuilt by joining that
 * stack with hyphens, and each non-blank text node is appended to an ArrayList stored in
 * parameters under the current nodeKey. The getters look up keys such as "audio_bitRate-value", so
 * they only return data after ParseXMLReader has run.
 */
using System;
using System.Collections;
using System.Xml;

namespace adapter.Media
{
    class AudioFormat: MediaFormat
    {
        #region Get XML property value with key
        private Object GetValueOfKey(String key)
        {
            if (this.parameters.ContainsKey(key))
            {
                return this.parameters[key];
            }
            else
            {
                return null;
            }
        }
        private String GetStringValueOfKey(String key)
        {
            String value = (String)GetValueOfKey(key);
            if (value == null)
            {
                return "";
            }
            else
            {
                return value;
            }
        }
        private bool GetBooleanValueOfKey(String key)
        {
            String value = (String)GetValueOfKey(key);
            if (value == null)
            {
                return false;
            }
            else
            {
                return int.Parse(value) == 1;
            }
        }
        private int GetIntValueOfKey(String key)
        {
            if (this.parameters.ContainsKey(key))
            {
                return (int)GetValueOfKey(key);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// A missing key gives a fresh empty list, so callers can read Count without a null check.
        /// </summary>
        private ArrayList GetArrayListOfKey(String key)
        {
            if (this.parameters.ContainsKey(key))
            {
                return (ArrayList)GetValueOfKey(key);
            }
            else
            {
                return new ArrayList();
            }
        }
        internal ArrayList GetAudioBitrateValues()
        {
            return GetArrayListOfKey("audio_bitRate-value");
        }

        /// <summary>
        /// The default is the first text found under the index path. For example,
        /// &lt;audio_bitRate&gt;&lt;index&gt;2&lt;/index&gt;&lt;/audio_bitRate&gt; yields 2, and no
        /// such element yields 0. Text that is not an integer makes int.Parse throw.
        /// </summary>
        internal int GetAudioBitrateDefaultIndex()
        {
            ArrayList indexes = GetArrayListOfKey("audio_bitRate-index");
            if (indexes.Count > 0)
            {
                return int.Parse((String)indexes[0]);
            }
            else
            {
                return 0;
            }
        }

        internal ArrayList GetAudioSamplerateValues()
        {
            return GetArrayListOfKey("audio_sampleRate-value");
        }

        internal int GetAudioSamplerateDefaultIndex()
        {
            ArrayList indexes = GetArrayListOfKey("audio_sampleRate-index");
            if (indexes.Count > 0)
            {
                return int.Parse((String)indexes[0]);
            }
            else
            {
                return 0;
            }
        }

        internal ArrayList GetAudioEncoderValues()
        {
            return GetArrayListOfKey("audio_encoder-value");
        }

        internal int GetAudioEncoderDefaultIndex()
        {
            ArrayList indexes = GetArrayListOfKey("audio_encoder-index");
            if (indexes.Count > 0)
            {
                return int.Parse((String)indexes[0]);
            }
            else
            {
                return 0;
            }
        }

        internal ArrayList GetAudioChannelValues()
        {
            return GetArrayListOfKey("audio_channel-value");
        }

        internal int GetAudioChannelDefaultIndex()
        {
            ArrayList indexes = GetArrayListOfKey("audio_channel-index");
            if (indexes.Count > 0)
            {
                return int.Parse((String)indexes[0]);
            }
            else
            {
                return 0;
            }
        }
#endregion
        /// <summary>
        /// The reader must be positioned on the AudioFormat start tag, since the attributes are
        /// read from the current node. A missing quality or select attribute makes the parse throw,
        /// and select counts as selected only when it equals 1.
        /// </summary>
        internal void ParseXMLReader(XmlTextReader reader)
        {
            this.name = reader.GetAttribute("name");
            this.iconFileName = reader.GetAttribute("image");
            this.format = reader.GetAttribute("format");
            this.quality = float.Parse(reader.GetAttribute("quality"));
            this.selected = int.Parse(reader.GetAttribute("select")) == 1;
            read(reader);
        }
        private void read(XmlTextReader reader)
        {
            // The loop stops at the matching end tag, so the reader is left just past this format
            // for the caller to continue from.
            bool done = false;
            while (!done && reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: // the Node is an element
                        {
                            // The key is rebuilt from the whole name stack on each start tag.
                            // Starting from an empty stack, <audio_channel><value> gives nodeKey
                            // "audio_channel-value".
                            nodeKey = "";
                            nodeNames.Add(reader.Name);
                            for (int i = 0; i < nodeNames.Count; i++)
                            {
                                if (nodeKey.Length > 0)
                                {
                                    nodeKey += "-";
                                }
                                nodeKey += nodeNames[i];
                            }
                            handleElement(reader);
                            // A self-closing element has no end tag, so its name leaves the
                            // path here.
                            if (reader.IsEmptyElement)
                            {
                                nodeNames.RemoveAt(nodeNames.Count - 1);
                            }
                            break;
                        }
                    case XmlNodeType.Text:
                        {
                            handleText(reader);
                            break;
                        }
                    case XmlNodeType.EndElement:
                        {
                            // The guard keeps the stack from underflowing on an end tag whose
                            // start tag was never pushed here, such as the AudioFormat end tag
                            // itself.
                            if (nodeNames.Count > 0)
                            {
                                nodeNames.RemoveAt(nodeNames.Count - 1);
                            }
                            // Only an AudioFormat end tag at depth 1 ends the loop, so an element
                            // of the same name nested deeper does not stop it.
                            if (reader.Depth == 1 && reader.Name == "AudioFormat")
                            {
                                done = true;
                            }
                            break;
                        }
                    case XmlNodeType.Attribute:
                        {
                            break;
                        }
                }
            }
        }

        private void handleElement(XmlTextReader reader)
        {
        }

        private void handleText(XmlTextReader reader)
        {
            Object param = null;
            String value = reader.Value;
            // Whitespace-only text, such as indentation between tags, is skipped so it never
            // becomes a list entry.
            if (value.Trim().Length == 0)
            {
                return;
            }
            // Repeated elements at the same path collect into one list in document order, which
            // the value lists and the first-entry default index rely on. If the existing entry is
            // not an ArrayList, the text is dropped.
            if (this.parameters.TryGetValue(nodeKey, out param))
            {
                if (param is ArrayList)
                {
                    ((ArrayList)param).Add(value);
                }
            }
            else
            {
                ArrayList list = new ArrayList();
                list.Add(value);
                this.parameters.Add(nodeKey, list);
            }
        }
        
    }
}
