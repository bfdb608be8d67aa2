/*
 * Declares the callback signature for reporting that a chauffeur's data changed, passing that
 * chauffeur.
 */
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Entities.Collections;

namespace DradeVik.Tplus.Police
{
    public delegate void ChauffeurDataChangedHandler(Chauffeur chauffeur);
}
