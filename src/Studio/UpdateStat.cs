/*
 * Holds the update-check timestamps and the chosen check interval, and decides from them whether a
 * check is due now. Callers record each check through SetLastCheckUpdateTimeToCurrent so that the
 * next decision measures from it.
 */
using System;

namespace FSLib.Windows.Studio
{    
    public class UpdateStat {
        public DateTime? LastCheckUpdateTime { get; set; }

        public UpdateInterval UpdateInterval { get; set; }

        public DateTime? LastUpdateTime { get; set; }

        public bool CheckShouldCheckUpdate() {
            if (UpdateInterval == UpdateInterval.Never) return false;
            // With no recorded check, a check is due for every interval except Never.
            if (!LastCheckUpdateTime.HasValue || UpdateInterval == UpdateInterval.OnStartup) return true;
            else if (UpdateInterval == UpdateInterval.EveryDay) {
                // For example, a last check 23 hours ago gives about 0.96 days, so no check is due
                // yet.
                return (DateTime.Now - LastCheckUpdateTime.Value).TotalDays>=1;                
            }
            //默认每周检查
            return (DateTime.Now - LastCheckUpdateTime.Value).TotalDays >= 7;
            
        }

        public void SetLastCheckUpdateTimeToCurrent() {
            LastCheckUpdateTime = DateTime.Now;

        }
        public void SetLastUpdateTimeToCurrent() {
            LastUpdateTime = DateTime.Now;

        }
    }
}
