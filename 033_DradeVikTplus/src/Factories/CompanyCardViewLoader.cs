using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;

using TachoPlus.Parser;
using TachoPlus.Infringements;
using Tplus.Server;
using GaltaFen.DataContract;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;

using System.Collections;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Factories;

using System.Text;
using Tplus.Entities;

namespace DradeVik.Tplus.Factories
{
    /// <summary>
    /// Reads cards through the view, which carries a row per user (ix_user) together with the
    /// link_access and is_activ columns, so every query is scoped to one user.
    /// </summary>
    public class CompanyCardViewLoader : ILoaderViewBase
    {
        public string ViewName => "v_company_cards_tree";

        /// <summary>
        /// retrieves all AtoZ
        /// </summary>
        /// <param name="userId">the identity of the user.</param>
        /// <param name="includeInactive">include the inactive or not</param>
        /// <param name="condition">additional conditions to match</param>
        /// <param name="connection">an open connection.</param>
        /// <param name="transaction">an optional parameter.</param>
        public async Task<IEnumerable<string>> GetAtoZ(long userId, bool includeInactive, string condition, SqlConnection connection, SqlTransaction transaction = null)
        {
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");

            // Returns the distinct upper-cased first characters of the labels that the user can
            // see, ordered.
            var atoz = new List<string>();

            // The caller's condition is spliced into the SQL text unparameterised, and the user
            // scope is ANDed onto it.
            string cond = (condition ?? "").DelimJoin($"ix_user = {userId}", " AND ");
            // Unless inactive cards are wanted, a card is kept only if it is active or has
            // link_access above -1.
            if (!includeInactive) cond = cond.DelimJoin("(is_activ = 1 OR link_access > -1)", " AND ");
            // Every occurrence of "refcount" in the assembled condition becomes the literal 1,
            // including occurrences inside caller text.
            cond = cond.Replace("refcount", "1");

            var sql = $@"
                SELECT DISTINCT UPPER
                (
                    SUBSTRING
                    (
                        label,
                        1,
                        1
                    )
                )
                AS atoz
                FROM {ViewName}
                WHERE {cond}
                ORDER BY atoz
            ";

            using (SqlCommand sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 300;
                using var reader = await sqlc.ExecuteReaderAsync();
                while (reader.Read())
                {
                    // Each letter goes through the same identification formatter that Create
                    // applies to labels.
                    atoz.Add(ActuatorsIdentifications.IdentificationToFormattedString(reader.GetString(0)));
                }
            }

            return atoz;
        }

        /// <summary>
        /// retrieves an IEnumerable<CompanyCard> that belong to the specified group with specified additional condition.
        /// </summary>
        /// <param name="groupId">groupId of Company Cards that will be returned.</param>
        /// <param name="userId">the identity of the user.</param>
        /// <param name="includeInactive">include the inactive or not</param>
        /// <param name="condition">additional conditions to match</param>
        /// <param name="connection">an open connection.</param>
        /// <param name="transaction">an optional parameter.</param>
        public async Task<IEnumerable<CompanyCard>> GetByGroupIdAsync(long groupId, long userId, bool includeInactive, string condition, SqlConnection connection, SqlTransaction transaction = null)
        {
            if (groupId < 0)
                throw new ArgumentOutOfRangeException("groupId", "GroupId must be >= 0");

            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");

            var companyCards = new List<CompanyCard>();

            condition = (condition ?? "").DelimJoin("ix_user = " + userId.ToString(), " AND ");
            // A groupId of 0 applies no group filter and returns the user's cards from every
            // group.
            if (groupId != 0) condition = condition.DelimJoin($"groupid = {groupId}", " AND ");
            if (!includeInactive) condition = condition.DelimJoin("(is_activ = 1 OR link_access > -1)", " AND ");
            condition = condition.Replace("refcount", "1");
            
            // DISTINCT * relies on the view exposing all the columns that Create reads.
            var sql = $@"
                SELECT DISTINCT * FROM {ViewName}
                WHERE {condition}
            ";

            using (SqlCommand sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 300;
                using var reader = await sqlc.ExecuteReaderAsync();
                while (reader.Read())
                {
                    // Rows are mapped with the table loader's Create, so the view columns must
                    // keep the table's names and types.
                    companyCards.Add(new CompanyCardLoader().Create(reader));
                }
            }

            return companyCards;
        }

        /// <summary>
        /// retrieves an IEnumerable<CompanyCard> whose label starts with the specified char with specified additional condition.
        /// </summary>
        /// <param name="firstChar">first char of Company Cards label that will be returned.</param>
        /// <param name="userId">the identity of the user.</param>
        /// <param name="includeInactive">include the inactive or not</param>
        /// <param name="condition">additional conditions to match</param>
        /// <param name="connection">an open connection.</param>
        /// <param name="transaction">an optional parameter.</param>
        public async Task<IEnumerable<CompanyCard>> GetByLabelFirstChar(char firstChar, long userId, bool includeInactive, string condition, SqlConnection connection, SqlTransaction transaction = null)
        {
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");

            var companyCards = new List<CompanyCard>();

            condition = (condition ?? "").DelimJoin("ix_user = " + userId.ToString(), " AND ");
            // The first character is compared against the upper-cased first label character, so a
            // lowercase firstChar matches nothing unless the database collation ignores case.
            condition = condition.DelimJoin("UPPER(SUBSTRING(label, 1, 1)) = @firstChar", " AND ");
            if (!includeInactive) condition = condition.DelimJoin("(is_activ = 1 OR link_access > -1)", " AND ");
            condition = condition.Replace("refcount", "1");

            var sql = $@"
                SELECT DISTINCT * FROM {ViewName}
                WHERE {condition}
            ";

            using (SqlCommand sqlc = new SqlCommand(sql, connection, transaction))
            {
                sqlc.CommandTimeout = 300;
                // Passing the character as a parameter keeps it out of the SQL text, unlike the
                // caller condition.
                sqlc.Parameters.AddWithValue("@firstChar", firstChar.ToString());
                using var reader = await sqlc.ExecuteReaderAsync();
                while (reader.Read())
                {
                    companyCards.Add(new CompanyCardLoader().Create(reader));
                }
            }

            return companyCards;
        }

        /// <summary>
        /// performs the verification of the ability for the user to access the specified company card.
        /// </summary>
        /// <param name="companyCard">the company card to be examined.</param>
        /// <param name="userId">the identity of the user.</param>
        /// <param name="connection">an open connection</param>
        /// <param name="transaction">an optional transaction.</param>
        /// <returns>true if the user can access the company card.</returns>
        public async Task<bool> CanAccess(CompanyCard companyCard, long userId, SqlConnection connection, SqlTransaction transaction = null)
        {
            if (companyCard is null || string.IsNullOrEmpty(companyCard.CompanyCardId))
                throw new ArgumentNullException("companyCard", "CompanyCard or Id of the CompanyCard cannot be null or empty");

            return await CanAccess(companyCard.CompanyCardId, userId, connection, transaction);
        }

        /// <summary>
        /// performs the verification of the ability for the user to access the specified company card.
        /// </summary>
        /// <param name="companyCardId">the company card id to be examined.</param>
        /// <param name="userId">the identity of the user.</param>
        /// <param name="connection">an open connection</param>
        /// <param name="transaction">an optional transaction.</param>
        /// <returns>true if the user can access the company card.</returns>
        public async Task<bool> CanAccess(string companyCardId, long userId, SqlConnection connection, SqlTransaction transaction = null)
        {
            if (string.IsNullOrEmpty(companyCardId))
                throw new ArgumentNullException("companyCardId", "CompanyCard Id cannot be null or empty");
            // Only positive user ids are accepted.
            if (userId <= 0)
                throw new ArgumentOutOfRangeException("userId", "UserId cannot be <= 0");
            if (connection == null)
                throw new ArgumentNullException("connection", "Connection cannot be null");

            // The check returns 1 or 0 from an IF EXISTS, so the scalar is always an int and the
            // cast below cannot fail on a missing row.
            var sql = $@"
                IF EXISTS
                (
                    SELECT 1 FROM {ViewName}
                    WHERE ix_user = @ix_user
                    AND ix_identification = @ix_identification
                )
                    SELECT 1;
                ELSE
                    SELECT 0;
            ";

            using var sqlc = new SqlCommand(sql, connection, transaction);
            sqlc.Parameters.AddWithValue("@ix_user", userId);
            sqlc.Parameters.AddWithValue("@ix_identification", companyCardId);
            return (int)await sqlc.ExecuteScalarAsync() > 0;
        }
    }
}
