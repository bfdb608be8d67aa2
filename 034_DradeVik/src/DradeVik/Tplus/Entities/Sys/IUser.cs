namespace DradeVik.Tplus.Entities.Sys
{
    /// <summary>
    /// Marks the system user entity (t_users_sys); no caller reads members through it.
    /// </summary>
    public interface IUser
    {
    }
}
