/*
 * Sets up a detector page with a shared-string name, DtcrData10T_1309 data and a DtcrPanel bound
 * to it.
 */
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    public partial class DtcrPage10T_1309 :DtcrPage
    {
        public DtcrPage10T_1309()
        {
            Name = strs.Detector;
          
            data = new DtcrData10T_1309();
            InsPanel = new DtcrPanel(this);

        }

       
    }

 }
