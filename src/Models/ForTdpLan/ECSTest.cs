namespace CYTENIA.Advance.TDP.DT.Models.ForTdpLan
{
}
