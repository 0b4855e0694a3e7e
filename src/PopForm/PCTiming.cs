/*
 * Shows a dialog with a live clock and the pending timed shutdown or restart, and lets the user
 * schedule or cancel one. Captions come from DataCenter.GetValueByKey. The scheduled task is kept
 * in DataCenter's fields (currentTimingTask, currentTaskSetTime, shutDownComputer,
 * restartCompuetr), so it is shown again the next time the form opens. The Shutdown and Restart
 * buttons open a hidden row with a date picker and an OK button, which makes the form 40 pixels
 * taller. OK and Clear close that row and shrink the form again. While the row is open, whichever
 * of the two buttons is disabled marks the chosen action.
 */
using System;
using System.Windows.Forms;
using c = elvelia.DataCenter;

namespace elvelia.PopForm
{
    public partial class PCTiming : Form
    {
        string _sDt;
        string _sDtTip;
        /// <summary>
        /// Read by radBShutdown_CheckedChanged, which returns at once while this is true.
        /// </summary>
        bool _bLoad = false;
        public string _sPcCmdInfo = string.Empty;
        public PCTiming()
        {
            InitializeComponent();

            // Replaces the designer's placeholder captions with texts looked up by key.
            this.Text = DataCenter.GetValueByKey("pctiming", 3);
            groBTime.Text = DataCenter.GetValueByKey("currentdt", 3);
            groBTiming.Text = DataCenter.GetValueByKey("specitytime", 3);
            groBFun.Text = DataCenter.GetValueByKey("timnglist", 3);
            _sDtTip = DataCenter.GetValueByKey("time", 3);
            buttonShutDown.Text = DataCenter.GetValueByKey("shutdown", 3);
            buttonRestart.Text = DataCenter.GetValueByKey("restart", 3);
            buttonClear.Text = DataCenter.GetValueByKey("cancelTask", 3);
            buttonOK.Text = DataCenter.GetValueByKey("sure", 3);
            DataCenter.GetPIInfo();
            this._bLoad = true;
            this._bLoad = false;
        }
        private void ComputerForm_Shown(object sender, EventArgs e)
        {
            // The designer sets the timer interval to 1000 ms, so the clock label refreshes once a
            // second. The picker row starts hidden, so the group and the form shrink by 40 to
            // match. Every later show or hide of the row must move the height by the same 40.
            timer.Start();
            buttonOK.Visible = false;
            dateTimePickerOperate.Visible = false;
            labelTitle.Visible = false;
            groBFun.Height -= 40;
            this.Height -= 40;
            // A task stored in DataCenter by an earlier opening of this form is shown again.
            // Otherwise the no-task text is shown.
            if (!string.IsNullOrEmpty(DataCenter.currentTimingTask))
            {
                currentTaskLable.Text = DataCenter.currentTimingTask;
            }
            else
            {
                currentTaskLable.Text = DataCenter.GetValueByKey("noCurrentTask", 3);
            }
            labelCurrentTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

            #region 重启后计算时间
            int iPosition;
            DateTime dtTime;
            if (_sDt != null && _sDt.Length>0)
            {
                // Keeps the part of _sDt before its first space and drops the rest. It then cuts
                // again at the first '>' if there is one, and parses what remains as a date.
                iPosition = _sDt.IndexOf(' ');
                string strTime = _sDt.Substring(iPosition + 1);
                _sDt = _sDt.Substring(0, iPosition);
                if (_sDt.Contains(">"))
                {
                    iPosition = _sDt.IndexOf('>');
                    string sDtTip = _sDt.Substring(iPosition + 1);
                    _sDt = _sDt.Substring(0, iPosition);
                }
                // TryParse leaves dtTime at DateTime.MinValue instead of throwing when the text is
                // not a date.
                DateTime.TryParse(_sDt, out dtTime);
            }
            #endregion
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            labelCurrentTime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Closes with DialogResult.OK, so a caller using ShowDialog sees OK.
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void rbtnCustom_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radBRestart_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void radBShutdown_CheckedChanged(object sender, EventArgs e)
        {
            if (this._bLoad)
            {
                return;
            }
        }

        private void chbDate_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void buttonShutDown_Click(object sender, EventArgs e)
        {
            buttonClear.Text = DataCenter.GetValueByKey("cancelSet", 3);
            // If buttonRestart is still enabled, the picker row is closed, so it is opened and the
            // form grows. Otherwise restart mode is already open, and only the mode is switched,
            // with no change in height.
            if (buttonRestart.Enabled)
            {
                // Formatting Now as HH:mm:ss and parsing it back gives today's date at the current
                // time with the milliseconds dropped. For example, 14:05:09.734 becomes 14:05:09
                // today.
                dateTimePickerOperate.Value = DateTime.Parse(System.DateTime.Now.ToString("HH:mm:ss"));
                // labelTitle.Text also acts as the mode flag that buttonOK_Click compares against
                // the same concatenation.
                labelTitle.Text = DataCenter.GetValueByKey("shutdown", 3) + DataCenter.GetValueByKey("dt", 3);
                buttonShutDown.Enabled = false;
                buttonOK.Visible = true;
                dateTimePickerOperate.Visible = true;
                labelTitle.Visible = true;
                groBFun.Height += 40;
                this.Height += 40;
            }
            else
            {
                labelTitle.Text = DataCenter.GetValueByKey("shutdown", 3) + DataCenter.GetValueByKey("dt", 3);
                buttonRestart.Enabled = true;
                buttonShutDown.Enabled = false;
            }
        }

        private void buttonRestart_Click(object sender, EventArgs e)
        {
            buttonClear.Text = DataCenter.GetValueByKey("cancelSet", 3);
            // Mirrors buttonShutDown_Click with the two buttons swapped.
            if (buttonShutDown.Enabled)
            {
                dateTimePickerOperate.Value = DateTime.Parse(System.DateTime.Now.ToString("HH:mm:ss"));
                labelTitle.Text = DataCenter.GetValueByKey("restart", 3) + DataCenter.GetValueByKey("dt", 3);
                buttonRestart.Enabled = false;
                buttonOK.Visible = true;
                dateTimePickerOperate.Visible = true;
                labelTitle.Visible = true;
                groBFun.Height += 40;
                this.Height += 40;
            }
            else
            {
                labelTitle.Text = DataCenter.GetValueByKey("restart", 3) + DataCenter.GetValueByKey("dt", 3);
                buttonShutDown.Enabled = true;
                buttonRestart.Enabled = false;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            buttonClear.Text = DataCenter.GetValueByKey("cancelTask", 3);
            DateTime dtTimeSet = dateTimePickerOperate.Value;
            DateTime dtTimeCompuetr = System.DateTime.Now;
            // The action is chosen by matching labelTitle against the same key concatenation that
            // the Shutdown or Restart button wrote.
            if (labelTitle.Text == DataCenter.GetValueByKey("restart", 3) + DataCenter.GetValueByKey("dt", 3))
            {
                // Only a time later than now is stored, as a delay in 100 ns ticks. For example, a
                // time 90 seconds ahead gives 900,000,000. The other counter is set to 0, so only
                // one action stays set. A past or equal time stores nothing, but the row still
                // closes below.
                if (dtTimeSet.Ticks > dtTimeCompuetr.Ticks)
                {
                    DataCenter.currentTaskSetTime = dtTimeCompuetr;
                    DataCenter.shutDownComputer = 0;
                    DataCenter.restartCompuetr = dtTimeSet.Ticks - dtTimeCompuetr.Ticks;
                    currentTaskLable.Text = DataCenter.GetValueByKey("restartNow", 3) + "：" + DataCenter.GetValueByKey("computerWill", 3) + dtTimeSet.ToString("yyyy-MM-dd HH:mm:ss") + DataCenter.GetValueByKey("restartNow", 3);
                    DataCenter.currentTimingTask = currentTaskLable.Text;
                }
            }
            else if (labelTitle.Text == DataCenter.GetValueByKey("shutdown", 3) + DataCenter.GetValueByKey("dt", 3))
            {
                if (dtTimeSet.Ticks > dtTimeCompuetr.Ticks)
                {
                    DataCenter.currentTaskSetTime = dtTimeCompuetr;
                    DataCenter.restartCompuetr = 0;
                    DataCenter.shutDownComputer = dtTimeSet.Ticks - dtTimeCompuetr.Ticks;
                    currentTaskLable.Text = DataCenter.GetValueByKey("shutdown", 3) + "：" + DataCenter.GetValueByKey("computerWill", 3) + dtTimeSet.ToString("yyyy-MM-dd HH:mm:ss") + DataCenter.GetValueByKey("shutdown", 3);
                    DataCenter.currentTimingTask = currentTaskLable.Text;
                }
            }
            // Runs whatever the outcome and undoes the 40-pixel growth from opening the row.
            buttonRestart.Enabled = true;
            buttonShutDown.Enabled = true;
            buttonOK.Visible = false;
            dateTimePickerOperate.Visible = false;
            labelTitle.Visible = false;
            groBFun.Height -= 40;
            this.Height -= 40;
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            // A visible OK button means a selection is open, so this only discards the selection
            // and closes the row. Otherwise the stored task is cleared in DataCenter, and both
            // counters are set back to 0.
            if (buttonOK.Visible)
            {
                buttonClear.Text = DataCenter.GetValueByKey("cancelTask", 3);
                buttonRestart.Enabled = true;
                buttonShutDown.Enabled = true;
                buttonOK.Visible = false;
                dateTimePickerOperate.Visible = false;
                labelTitle.Visible = false;
                groBFun.Height -= 40;
                this.Height -= 40;
            }
            else
            {
                DataCenter.currentTimingTask = "";
                currentTaskLable.Text = DataCenter.GetValueByKey("noCurrentTask", 3);
                DataCenter.restartCompuetr = 0;
                DataCenter.shutDownComputer = 0;
            }
        }
    }
}
