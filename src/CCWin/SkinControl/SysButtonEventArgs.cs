/*
 * Carries one CmSysButton to system-button event handlers. The constructor stores it through the
 * property setter, which keeps it unchanged.
 */
namespace CCWin.SkinControl
{
    public class SysButtonEventArgs
    {
        private CmSysButton sysButton;

        public SysButtonEventArgs(CmSysButton sysButton)
        {
            this.SysButton = sysButton;
        }

        public CmSysButton SysButton
        {
            get
            {
                return this.sysButton;
            }
            set
            {
                this.sysButton = value;
            }
        }
    }
}
