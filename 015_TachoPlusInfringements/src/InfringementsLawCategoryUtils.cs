using STData = DradeVik.Tplus.Data;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
}
