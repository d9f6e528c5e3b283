/*
 * Builds a video format profile from one profile element of an XML stream and answers queries
 * about its audio and video options. ParseXMLReader takes the identity fields from the profile's
 * attributes and decides from settings whether the profile is checked. read then walks the child
 * nodes, keeping a stack of element names whose dash-joined path becomes the key for each stored
 * value. handleElement and handleText fill the parameters table with attribute strings, lists of
 * text values, command dictionaries and default indexes, and the getters read those keys back by
 * fixed path. ToDictionary and FromDictionary move the same fields to and from a flat dictionary.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;


namespace adapter.Media
{
    class VideoFormat : MediaFormat
    {
        internal string identifier = null;
        internal string group = null;
        internal string target_device = null;
        internal bool isDefault = false;
        internal object tag = null;

        /// <summary>
        /// Empties the parameter table and path stack only when disposing is true; with false
        /// nothing is cleared.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.parameters.Clear();
                this.nodeNames.Clear();
            }
        }

       /// <summary>
       /// Returns the stored object, or null when the key is absent; values are strings from
       /// attributes, ints for default indexes, or ArrayLists from text and command elements.
       /// </summary>
       private object GetValueOfKey(string key)
        {
            if (this.parameters.ContainsKey(key))
            {
                return this.parameters[key];
            }
            return null;
        }

        /// <summary>
        /// The cast to string throws InvalidCastException if the key holds a list or an index; a
        /// missing key yields an empty string.
        /// </summary>
        private string GetStringValueOfKey(string key)
        {
            string value = (string)this.GetValueOfKey(key);
            if (value == null)
            {
                return "";
            }
            return value;
        }

        /// <summary>
        /// Parses an attribute string, so "1" is true and any other number false; a missing key is
        /// false, and non-numeric text makes int.Parse throw.
        /// </summary>
        private bool GetBooleanValueOfKey(string key)
        {
            string value = (string)this.GetValueOfKey(key);
            if (value == null)
            {
                return false;
            }
            return int.Parse(value) == 1;
        }

        /// <summary>
        /// A missing key gives 0, which is also the first list position, so a profile with no
        /// default marker selects its first option.
        /// </summary>
        private int GetIntValueOfKey(string key)
        {
            if (this.parameters.ContainsKey(key))
            {
                return (int)this.GetValueOfKey(key);
            }
            return 0;
        }

        /// <summary>
        /// A missing key yields a new empty list, so callers can iterate without a null check; an
        /// existing list is returned itself, so changes to it alter the profile.
        /// </summary>
        private ArrayList getArrayListOfKey(string key)
        {
            if (this.parameters.ContainsKey(key))
            {
                return (ArrayList)this.GetValueOfKey(key);
            }
            return new ArrayList();
        }

        /// <summary>
        /// Each DefaultIndex getter pairs with the list getter after it: the index is a zero-based
        /// position in that list, recorded by handleElement while parsing.
        /// </summary>
        internal int GetVideoCodecDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-video-codec-value-default");
        }

        internal ArrayList GetVideoCodecs()
        {
            return this.getArrayListOfKey(@"params-video-codec-value");
        }

        internal int GetVideoSizeDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-video-size-value-default");
        }

        internal ArrayList GetVideoSizes()
        {
            return this.getArrayListOfKey(@"params-video-size-value");
        }

        internal int GetVideoBitrateDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-video-bitrate-value-default");
        }

        internal ArrayList GetVideoBitrates()
        {
            return this.getArrayListOfKey(@"params-video-bitrate-value");
        }

        internal int GetVideoFramerateDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-video-framerate-value-default");
        }

        internal ArrayList GetVideoFramerates()
        {
            return this.getArrayListOfKey(@"params-video-framerate-value");
        }

        internal int GetAudioCodecDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-audio-codec-value-default");
        }

        internal ArrayList GetAudioCodecs()
        {
            return this.getArrayListOfKey(@"params-audio-codec-value");
        }

        internal int GetAudioBitrateDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-audio-bitrate-value-default");
        }

        internal ArrayList GetAudioBitrates()
        {
            return this.getArrayListOfKey(@"params-audio-bitrate-value");
        }

        internal int GetAudioSamplerateDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-audio-samplerate-value-default");
        }

        internal ArrayList GetAudioSamplerates()
        {
            return this.getArrayListOfKey(@"params-audio-samplerate-value");
        }

        internal int GetAudioChannelDefaultIndex()
        {
            return this.GetIntValueOfKey(@"params-audio-channel-value-default");
        }

        internal ArrayList GetAudioChannels()
        {
            return this.getArrayListOfKey(@"params-audio-channel-value");
        }

        /// <summary>
        /// Expects the reader on the profile start tag, whose attributes are read here before read
        /// consumes the children; the desc attribute becomes the display name and name becomes the
        /// identifier.
        /// </summary>
        internal void ParseXMLReader(XmlTextReader reader)
        {
            this.identifier = reader.GetAttribute("name");
            this.name = reader.GetAttribute("desc");
            this.format = reader.GetAttribute("file_ext");
            this.group = reader.GetAttribute("groups");
            this.target_device = reader.GetAttribute("target_device");
            this.iconFileName = reader.GetAttribute("icon");            
            string defaultAttr = reader.GetAttribute("default");
            bool isCheckedByDefault = false;
            if (defaultAttr != null)
            {
                // A default attribute that is not a number makes int.Parse throw; a missing one
                // leaves the profile unchecked by default.
                isCheckedByDefault = int.Parse(defaultAttr) == 1;
            }            
            this.isDefault = this.isFormatProfileChecked(this.name, isCheckedByDefault);
            this.read(reader);
        }
        
        /// <summary>
        /// When the setting is the string TRUE, the XML default decides, and a profile checked by
        /// default is added to the saved selection list, which is created if needed but not saved
        /// here. Otherwise the profile is checked only if its description is already in that list.
        /// </summary>
        private bool isFormatProfileChecked(string formatProfileDescription, bool isCheckedByDefault)
        {
            if (Properties.Settings.Default.useXMLDefaultFormatProfiles == "TRUE")
            {
                if (isCheckedByDefault)
                {
                    if (Properties.Settings.Default.selectedFormatProfileDescriptions == null)
                    {
                        Properties.Settings.Default.selectedFormatProfileDescriptions = new System.Collections.Specialized.StringCollection();                        
                    }                    
                    if (!Properties.Settings.Default.selectedFormatProfileDescriptions.Contains(this.name))
                    {
                        Properties.Settings.Default.selectedFormatProfileDescriptions.Add(this.name);
                    }
                }               
                return isCheckedByDefault;
            }
            return Properties.Settings.Default.selectedFormatProfileDescriptions.Contains(formatProfileDescription);
        }

        /// <summary>
        /// Consumes nodes until the profile's own end tag, keeping nodeNames as the stack of open
        /// element names below the profile.
        /// </summary>
        private void read(XmlTextReader reader)
        {
            bool stop = false;
            while (reader.Read() && !stop)
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        this.nodeKey = "";
                        this.nodeNames.Add(reader.Name);
                        // Rebuilds the key from the whole stack: nested params, video and codec
                        // elements followed by value give params-video-codec-value.
                        for (int i = 0; i < this.nodeNames.Count; i++)
                        {
                            if (this.nodeKey.Length > 0)
                            {
                                this.nodeKey += "-";
                            }
                            this.nodeKey += this.nodeNames[i];
                        }
                        // Runs after the key is built, so the element's data is stored under its
                        // own path.
                        this.handleElement(reader);
                        // A self-closing element has no end tag, so its name leaves the path here.
                        if (reader.IsEmptyElement)
                        {
                            this.nodeNames.RemoveAt(this.nodeNames.Count - 1);
                        }
                        break;
                    case XmlNodeType.Text:
                        this.handleText(reader);
                        break;
                    case XmlNodeType.EndElement:
                        // The profile start tag was read before this loop, so its end tag
                        // arrives with an empty stack.
                        if (this.nodeNames.Count > 0)
                        {
                            this.nodeNames.RemoveAt(nodeNames.Count - 1);
                        }
                        // Depth 2 marks the profile element's own end tag; an end tag named
                        // profile at any other depth does not stop the loop.
                        if (reader.Depth == 2 && reader.Name == "profile")
                        {
                            stop = true;
                        }
                        break;
                    case XmlNodeType.Attribute:
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Dispatches on the element name. A value marked default records an index, a command
        /// collects its attributes into a dictionary appended to a list, and any other element
        /// stores each attribute as a string under path-attributeName.
        /// </summary>
        private void handleElement(XmlTextReader reader)
        {
            if (reader.Name == "value")
            {
                if (reader.HasAttributes && reader.GetAttribute("default") == "1")
                {
                    object valueObj = null;
                    // The count is taken before handleText appends this value's text, so it equals
                    // the new value's zero-based index: with two values already listed, a third
                    // marked default stores 2.
                    int count = 0;
                    if (this.parameters.TryGetValue(this.nodeKey, out valueObj) && valueObj is ArrayList)
                    {
                        count = ((ArrayList)valueObj).Count;
                    }
                    // Overwrites any earlier marker, so if several values are marked default the
                    // last one wins.
                    this.parameters[this.nodeKey + "-default"] = count;
                }
            }
            else if (reader.Name == "command")
            {
                Dictionary<String, Object> dictionary = new Dictionary<string,object>();
                for (int i = 0; i < reader.AttributeCount; i++)
                {                    
                    reader.MoveToAttribute(i);
                    dictionary.Add(reader.Name, reader.Value);
                }
                // Moves the reader back to the element node so the IsEmptyElement check in read
                // still refers to this element.
                reader.MoveToElement();
                object valueObj = null;
                this.parameters.TryGetValue(this.nodeKey, out valueObj);
                // The first command under a path creates the list; later ones are appended in
                // document order.
                if (valueObj == null)
                {
                    valueObj = new ArrayList();
                    this.parameters[this.nodeKey] = valueObj;
                }
                ((ArrayList)valueObj).Add(dictionary);
            }
            else
            {
                for (int i = 0; i < reader.AttributeCount; i++)
                {                    
                    reader.MoveToAttribute(i);
                    string subNodeKey = this.nodeKey + "-" + reader.Name;
                    // For example, an attribute named rate on the params-audio path becomes
                    // params-audio-rate; a repeated path overwrites the earlier string.
                    this.parameters[subNodeKey] = reader.Value;
                }
                reader.MoveToElement();
            }
        }

        /// <summary>
        /// Whitespace-only text is ignored. Other text is appended to the list at the current path,
        /// starting a list if none exists, and is dropped if the key already holds something other
        /// than a list.
        /// </summary>
        private void handleText(XmlTextReader reader)
        {
            object valueObj = null;
            string value = reader.Value;
            if (value.Trim().Length == 0)
            {
                return;
            }
            if (this.parameters.TryGetValue(this.nodeKey, out valueObj))
            {
                if (valueObj is ArrayList)
                {
                    ((ArrayList)valueObj).Add(value);
                }
            }
            else
            {
                ArrayList values = new ArrayList();
                values.Add(value);
                this.parameters[this.nodeKey] = values;
            }
        }

        /// <summary>
        /// Overwrites only the fields whose keys are present, so absent keys keep their current
        /// values.
        /// </summary>
        internal bool FromDictionary(Dictionary<string, object> dictionary)
        {
            if (dictionary.ContainsKey("format__name"))
            {
                this.name = (string)dictionary["format__name"];
            }
            if (dictionary.ContainsKey("format__identifier"))
            {
                this.identifier = (string)dictionary["format__identifier"];
            }
            if (dictionary.ContainsKey("format__group"))
            {
                this.group = (string)dictionary["format__group"];
            }
            if (dictionary.ContainsKey("format__target_device"))
            {
                this.target_device = (string)dictionary["format__target_device"];
            }
            if (dictionary.ContainsKey("format__format"))
            {
                this.format = (string)dictionary["format__format"];
            }
            if (dictionary.ContainsKey("format__icon_name"))
            {
                this.iconFileName = (string)dictionary["format__icon_name"];
            }
            if (dictionary.ContainsKey("format__parameters"))
            {
                // Copies the top-level table so later edits to the source dictionary's keys don't
                // reach this profile, though the lists inside are the same objects.
                this.parameters = new Dictionary<string, object>((Dictionary<string, object>)dictionary["format__parameters"]);
            }
            // True only when name, identifier, group and format are non-empty and at least one
            // parameter exists; target_device and iconFileName are not checked and may be null.
            return !string.IsNullOrEmpty(this.name) && !string.IsNullOrEmpty(this.identifier) && !string.IsNullOrEmpty(this.group) && !string.IsNullOrEmpty(this.format) && this.parameters.Count > 0;
        }

        /// <summary>
        /// Stores the live parameters table rather than a copy, so editing the result's parameters
        /// changes this profile; FromDictionary reads back the same format__ keys.
        /// </summary>
        internal Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> dictionary = new Dictionary<string, object>();
            dictionary["format__name"] = this.name;
            dictionary["format__identifier"] = this.identifier;
            dictionary["format__group"] = this.group;
            dictionary["format__target_device"] = this.target_device;
            dictionary["format__format"] = this.format;
            dictionary["format__icon_name"] = this.iconFileName;
            dictionary["format__parameters"] = this.parameters;

            return dictionary;
        }
    }
}
