/*
 * Sets defaults for a DtcrData variant. The constructor fills ristTimeItems with the values 1
 * through 9 and turns on shCtrlRistTime and shCtrlBtnZero. DefaultData applies the base defaults
 * and then clears shFreq.
 */
using System;
using System.Collections.Generic;
using log4net;

namespace DalroLor
{
    public class DtcrData10T:DtcrData
    {
        private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public DtcrData10T()
        {
            ristTimeItems = new List<float>(new float[] { 1, 2, 3, 4, 5, 6, 7, 8, 9});
            shCtrlRistTime = true;
            shCtrlBtnZero = true;
        }
        /// <summary>
        /// 创建数据
        /// </summary>
        public override void DefaultData()
        {
            try
            {
                // The base defaults run first, so the shFreq value set next is the final one even
                // if the base also sets it.
                base.DefaultData();
                shFreq = false;
                
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged before the exception is rethrown, so the
                // caller still sees the failure.
                log.Error(ex.Message);
                log.Error(ex.StackTrace);
                throw ex;
            }
        }

    }
}
