/*
 * Integer codes for the four client kinds, each value set explicitly.
 */
namespace CYTENIA.Advance.TDP.DT.Utils
{
    public enum ClientType : int
    {
        Dashboard = 0,
        TDP = 1,
        ECC = 2,
        ECS = 3,
    }
}
