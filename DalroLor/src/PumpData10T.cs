/*
 * Sets pump defaults for a PumpData variant. The constructor turns on shCtrlGradient. DefaultData
 * applies the base defaults, sets pressUnit to 1 and leaves only shPumpStatus on among the display
 * flags. It then gives every entry of pmpSets a flow of 1 and a pressure range of 0 to 400.
 */
using System;
using log4net;

namespace DalroLor
{
   public class PumpData10T : PumpData
    {
       private static ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

       public PumpData10T()
       {
           shCtrlGradient = true;
       }

       /// <summary>
       /// 创建数据
       /// </summary>
       public override void DefaultData()
       {
           try
           {
               // The base defaults run first, so the values assigned below override them.
               base.DefaultData();
               pressUnit = 1;
               shPumpStatus = true;
               shPumpFlow = shPumpMinMax = shPumpPress = shValve = shSolvFlow = shSolvVolumn = shSolvName =false;
               for (int i = 0; i < pmpSets.Length; i++)
               {
                   pmpSets[i].flow = 1;
                   pmpSets[i].minPress = 0;
                   pmpSets[i].maxPress = 400;
               }
           }
           catch (Exception ex)
           {
               log.Error(ex.Message);
               log.Error(ex.StackTrace);
               throw ex;
           }
       }
       
    }
}
