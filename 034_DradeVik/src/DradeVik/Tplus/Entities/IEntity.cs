/*
 * Minimal entity contract: a new-entity flag, a settable not-null flag and a version.
 */
using System;
using DradeVik.Tplus.Entities.Interfaces;

namespace DradeVik.Tplus.Entities
{
    public interface IEntity
    {
        bool IsNew { get; }
        bool IsNotNull { get; set; }
        Version Version { get; }
    }
}
