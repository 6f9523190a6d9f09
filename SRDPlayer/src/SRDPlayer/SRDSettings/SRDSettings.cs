/*
 * Holds two serializable settings records, one for SRD values and one for language choices, each
 * with a Clone that copies every field into a new instance.
 */
using System;
using Newtonsoft.Json;

namespace SRDPlayer.SRDSettings
{
    	[Serializable]
	public class SRD
	{
		public int realityCreation;
		public int usageEnv;
		public int crosstalk;
		public bool crosstalkEnabled;
		public bool wallMountModeEnabled;
        
		/// <summary>
		/// All fields are value types, so the clone shares no state with the source object.
		/// </summary>
		public SRD Clone(){
			return new SRD{
				realityCreation = realityCreation,
				usageEnv = usageEnv,
				crosstalk = crosstalk,
				crosstalkEnabled = crosstalkEnabled,
				wallMountModeEnabled = wallMountModeEnabled
			};
		}
	}
	[Serializable]
	public class Language
	{
		public int displayLanguage = -1;
		public int languageToUse;
		public int manualLanguage = -1;
		public bool OperationGuideControlflg;
		public Language Clone(){
			return new Language{
				displayLanguage = displayLanguage,
				languageToUse = languageToUse,
				manualLanguage = manualLanguage,
				OperationGuideControlflg = OperationGuideControlflg
			};
		}
	}
}
