/*
 * Wraps a list of translation rows with an Info string; Data stays null unless the sender fills
 * it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace GaltaFen.DataContract
{
    [Serializable]
    [DataContract()]
    public class LanguageInfo
    {
        [DataMember()]
        public List<LanguageCombo> Data { get; set; }

        [DataMember()]
        public string Info { get; set; }





    }


}
