/*
 * Picks the shared current audio format at startup. The saved setting's name is matched against
 * the formats loaded by XMLConfigManager. An empty or unmatched name falls back to the first
 * loaded format, and that format's name is then saved.
 */
using System.Windows.Forms;
using System.Security.Cryptography;



using System.Runtime.CompilerServices;

using System.IO.Pipes;

using System.Xml.XPath;
using System.Xml.Serialization;

using iTunesLib;

namespace adapter.Media.Audio
{
	internal class AudioState
	{
		/// <summary>
		/// Created when the class is first touched, so XMLConfigManager.xmlManager and its format
		/// list must already be loaded by then.
		/// </summary>
		static internal AudioState audioState = new AudioState();

		/* Constructors */
		internal AudioState()
		{
			string savedAudioFormatName = adapter.Properties.Settings.Default.defaultAudioFormat;
			if(savedAudioFormatName.Length > 0)
			{
				foreach(AudioFormat af in XMLConfigManager.xmlManager.audioFormats)
				{
					if(af.name == savedAudioFormatName)
					{
						this.currentAudioFormat = af;
						break;
					}
				}
			}
			else
			{
				this.currentAudioFormat = XMLConfigManager.xmlManager.audioFormats[0] as AudioFormat;
				adapter.Properties.Settings.Default.defaultAudioFormat = this.currentAudioFormat.name;
				adapter.Properties.Settings.Default.Save();
			}

			if(this.currentAudioFormat == null)
			{
				this.currentAudioFormat = XMLConfigManager.xmlManager.audioFormats[0] as AudioFormat;
				adapter.Properties.Settings.Default.defaultAudioFormat = this.currentAudioFormat.name;
				adapter.Properties.Settings.Default.Save();
			}
		}

		internal AudioFormat currentAudioFormat = null;
	}
}
