/*
 * Serves language lookups by building a new LanguageItems query object on each call from the
 * stored connection string, then returning that object's result unchanged; no query object or
 * result is kept between calls.
 */
using System.Collections.Generic;
using GaltaFen.DataContract;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Entities;


namespace DradeVik.TPlus.Wrapper
{
    public class LanguageWrapper
    {
        /// <summary>
        /// Set once in the constructor and passed unchanged to every LanguageItems instance.
        /// </summary>
        readonly string _connectionString;
        public LanguageWrapper(string connectionString)
        {
            _connectionString = connectionString;
        }

        public List<Language> GetLanguage()
        {
            return new DradeVik.Tplus.Queries.LanguageItems(_connectionString).GetLanguage();
        }
        public Language GetLanguageById(int id)
        {
            return new DradeVik.Tplus.Queries.LanguageItems(_connectionString).GetLanguageById(id) ;
        }
    }
}
