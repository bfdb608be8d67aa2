using System;

namespace DradeVik.Tplus.Entities.Sys
{
    /// <summary>
    /// A system user (t_users_sys) as the system tables see it: key, password and last login.
    /// </summary>
    public interface IUser
    {
        long IxUser { get; set; }

        string Password { get; set; }

        DateTime LastLogin { get; set; }
    }
}
