/*
 * Sets up a work-site page with a shared-string name, WorkSiteDataWeb data and a WorkSitePanel
 * bound to it.
 */
using System.Windows.Forms;
using HardCtrl;

namespace DalroLor
{
    public partial class WorkSitePageWeb :WorkSitePage
    {
        public WorkSitePageWeb()
        {
            Name = strs.WorkSite;
            
            data = new WorkSiteDataWeb();
            InsPanel = new WorkSitePanel(this);
        }
        
    }
}
