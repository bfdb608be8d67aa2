namespace TachoPlus.Infringements.DriverRules
{
    /// <summary>
    /// Mode de remplissage des événements pour le calcul des infractions
    /// </summary>
    public enum EventFillerMode
    {
        /// <summary>
        /// On prend tous les évènements conducteur et vehicule
        /// </summary>
        AllEvents = 0,

        /// <summary>
        /// On ne prend que les évènements vus par la carte conducteur
        /// </summary>
        OnlyDriverCardEvents = 1,

        /// <summary>
        /// On ne prend que les évènements vu par la carte véhicule,
        /// En mode DCTR, seulement les plages de présence des cartes conducteur (ou tout le jour si carte absente)
        /// </summary>
        OnlyVehicleEvents = 2        
    }
}
