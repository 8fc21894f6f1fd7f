/*
 * Implements IEcConsoleNotification with a DoCallBack that throws NotSupportedException whenever
 * it is called.
 */
using System;
using CYTENIA.Advance.TDP.DT.Models.ForEcs;

namespace CYTENIA.Advance.TDP.DT.Models.ForEcc
{
    public class DummyCallback : IEcConsoleNotification
    {
        public void DoCallBack()
        {
            throw new NotSupportedException();
        }
    }
}
