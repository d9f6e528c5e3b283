/*
 * Builds the lists of output format definitions from three XML documents held as embedded resource
 * strings. LoadOutputFormats clears the lists, then reads the video profiles and groups, then the
 * audio formats, then the image formats. Each element is passed to a handler that picks it by
 * depth and name and adds the parsed object to the matching list. A failing element is logged and
 * skipped, so one bad entry does not stop the load. The static xmlManager instance is shared, and
 * its lists stay empty until LoadOutputFormats runs.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Xml;

using adapter.Media;
using adapter.UI;

using adapter.Properties;

/* XML-Loader for all FormatDefinitions and Parser
 * Note: Settings and ToolStrip are not handled here
 */
namespace adapter
{
	class XMLConfigManager
	{
        internal ArrayList formatGroups  = new ArrayList();
		internal ArrayList videoFormats  = new ArrayList();
		internal ArrayList audioFormats  = new ArrayList();
        internal ArrayList imageFormats  = new ArrayList();

		/// <summary>
		/// Linear search with an exact, case-sensitive match; returns the first group with that
		/// name, or null if there is none or the list is empty.
		/// </summary>
		internal FormatGroup FindGroupByName(String name) 
		{
            foreach (FormatGroup f in this.formatGroups)
				if (f.name == name) 
					return f;

			return null;
		}

        /// <summary>
        /// Checks only groups and video formats, so it can return true while the audio or image
        /// list is still empty.
        /// </summary>
        internal bool IsLoaded() 
        {
            // are formats loaded?
            return (this.formatGroups.Count > 0 && this.videoFormats.Count > 0);
        }

        // loads all OutputFormats from xml
		internal bool LoadOutputFormats(String xmlfile) 
		{
			// Clearing first means a second call replaces the lists rather than adding duplicate
			// entries.
			this.formatGroups.Clear();
		    this.videoFormats.Clear();
		    this.audioFormats.Clear();
		    this.imageFormats.Clear();

            // Each reader parses a resource string as a whole XML document, not a file path.
            XmlTextReader r = new XmlTextReader(Resources.OutputFormats, XmlNodeType.Document, null);
            XmlTextReader sf = new XmlTextReader(Resources.AudioFormatSettings, XmlNodeType.Document, null);
            XmlTextReader f = new XmlTextReader(Resources.ImageFormats, XmlNodeType.Document, null);
            
            while (r.Read()) 
            {
                if (r.NodeType == XmlNodeType.Element)
                    HandleVideoNodeElement(r);
            }
            while (sf.Read())
            {
                if (sf.NodeType == XmlNodeType.Element)
                    HandleAudioNodeElement(sf);
            }

            while (f.Read())
            {
                if (f.NodeType == XmlNodeType.Element)
                    HandleImageNodeElement(f);
            }
			// Returns true once all three readers reach the end; errors inside elements are logged
			// by the handlers rather than reported here.
			return true;
		}


		private void HandleVideoNodeElement(XmlTextReader reader)
		{
			string name = reader.Name;

			// Only elements two levels below the document root (the root is at depth 0) are
			// handled; elements at any other depth are ignored.
			switch(reader.Depth) {
				case 2: 
				{
                    try
                    {
                        if (name == "profile") {
                            VideoFormat fd = new VideoFormat();
                            fd.ParseXMLReader(reader);
                            this.videoFormats.Add(fd);
                        } else if (name == "group") {
                            // GetAttribute returns null for a missing attribute, so a group can be
                            // built with null fields.
                            String groupName = reader.GetAttribute("name");
                            String groupIcon = reader.GetAttribute("icon");
                            String groupDesc = reader.GetAttribute("desc");

                            FormatGroup fg = new FormatGroup(groupName, groupIcon, groupDesc);

                            this.formatGroups.Add(fg);
                        }
                    }
                    catch (Exception x)
                    {
                        // Logs the error and returns, so reading carries on with the next element.
                        MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, (x.TargetSite + " " + x.TargetSite + " " + x.Message));
                    }
                    break;
                }
			}
		}


        private void HandleAudioNodeElement(XmlTextReader reader)
        {
            string name = reader.Name;

            switch (reader.Depth)
            {
                // Audio formats are direct children of the root element, one level shallower than
                // video profiles.
                case 1:
                    {
                        try
                        {
                            if (name == "AudioFormat") {
                                AudioFormat sf = new AudioFormat();
                                sf.ParseXMLReader(reader);
                                this.audioFormats.Add(sf);

                            }
                        }
                        catch (Exception x)
                        {
                            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, x.Message);
                        }
                        break;
                    }
            }
        }

        private void HandleImageNodeElement(XmlTextReader reader)
        {
            string name = reader.Name;

            switch (reader.Depth)
            {
                case 1: 
                    {
                        try
                        {
                            // Other element names at this depth are skipped without any log entry.
                            if (name == "ImageFormat")
                            {
                                ImageFormat imageFormat = new ImageFormat();
                                imageFormat.ParseXMLReader(reader);
                                this.imageFormats.Add(imageFormat);
                            }
                        }
                        catch (Exception x)
                        {
                            MainWindow.crashReporterInstance.logEvent(TorriVo.LogVerbosity.Error, x.TargetSite + " " + x.Message);
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Created when the class is first used; it holds no formats until LoadOutputFormats is
        /// called on it.
        /// </summary>
        internal static XMLConfigManager xmlManager = new XMLConfigManager();	
	}
}
