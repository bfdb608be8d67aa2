/*
 * Values substituted into {Name} placeholders in SQL text and bcp commands by
 * ReplaceKeywordsString.
 */
namespace TachoPlus.DbConfigLib.DbTmaps
{
    class Keywords
    {
        public string SqlServerHost { get; set; }
        public string DatabaseName { get; set; }
        public string TachoPlusUser { get; set; }

        public string BcpPath { get; set; }

        public string PathToInstallation { get; set; }
    }
}
