/*
 * Contracts for loaders that move one entity type, keyed by a primary key type, between SQL Server
 * and objects. Every data call takes the caller's connection and transaction, so the caller owns
 * them. Create maps one reader row to an entity, and AddValues copies an entity's values onto a
 * command's parameters.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using DradeVik.Data;

namespace DradeVik.Tplus.Factories
{
    public interface ILoaderViewBase
    {
        string ViewName { get; }
    }

    public interface ILoaderBase<EntityType, PrimaryKeyType>
    {
        System.Threading.Tasks.Task<EntityType> GetByIdAsync(PrimaryKeyType id, SqlConnection connection, SqlTransaction transaction);

        System.Threading.Tasks.Task<List<EntityType>> GetAllAsync(SqlConnection connection, SqlTransaction transaction);
        System.Threading.Tasks.Task<bool> SaveAsync(EntityType entity, SqlConnection connection, SqlTransaction transaction);
        System.Threading.Tasks.Task<bool> DeleteAsync(EntityType entity, SqlConnection connection, SqlTransaction transaction);
        /// <summary>
        /// Runs caller-supplied SQL with the given parameters and returns the matching rows as
        /// entities.
        /// </summary>
        System.Threading.Tasks.Task<List<EntityType>> GetAsync(SqlConnection connection, SqlTransaction transaction, string sql, params SqlParameter[] parameters);


        System.Threading.Tasks.Task<int> UpdateAsync(EntityType entity, SqlConnection connection, SqlTransaction transaction);
        System.Threading.Tasks.Task<int> InsertAsync(EntityType entity, SqlConnection connection, SqlTransaction transaction);


        EntityType Create(SqlDataReader reader);
        void AddValues(EntityType entity, SqlCommand sqlc);
    }

}
