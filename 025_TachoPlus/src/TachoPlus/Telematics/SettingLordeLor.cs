/*
 * Keeps the login and the last downloaded index for one connection, and every setter raises
 * PropertyChanged after storing its value.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace TachoPlus.Telematics
{
	[Serializable]
	[XmlRoot("SettingsLordeLor")]
	public class SettingLordeLor : SettingsBase
	{
		public const string BaseUrl = "https://lostnfound.com/";

	    /// <summary>
	    /// Starts at 0 until a setter or a loaded file replaces it.
	    /// </summary>
	    private long _lastDownloadedIx = 0;
		/// <summary>
		/// Empty strings rather than null make Username and Password appear as empty elements in a
		/// saved file even when they were never set.
		/// </summary>
		public SettingLordeLor()
		{
			Username = "";
			Password = "";
			IntervalMinutes = 30;
		}

		private string _username;
		private string _password;

		[XmlElement("Username")]
		public string Username
		{
			get { return _username; }
			set
			{
				_username = value;
			    OnPropertyChanged("Username");
			}
		}

		[XmlElement("Password")]
		public string Password
		{
			get { return _password; }
			set
			{ 
				_password = value;
                OnPropertyChanged("Password");
            }
		}

		[XmlElement("LastDownloadedIx")]
		public long LastDownloadedIx
		{
			get { return _lastDownloadedIx; }
		    set
		    {
		        _lastDownloadedIx = value;
                OnPropertyChanged("LastDownloadedIx");
            }
		}
	}
}
