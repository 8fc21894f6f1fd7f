namespace CYTENIA.Advance.TDP.DT.Models.ForEcs
{
}
