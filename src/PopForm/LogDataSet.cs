using System;
using System.Data;

namespace elvelia.PopForm
{
    /// <summary>
    /// Rows of the play logs read by LogView: one row per log line of five tab-separated text
    /// fields, used by index: 0 time, 1 kind (not read), 2 action (open, start, close, stop,
    /// ...), 3 media file path, 4 result.
    /// </summary>
    public class LogDataSet : DataSet
    {
        private DataTable tableLogTime;

        public LogDataSet()
        {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }

        public DataTable logTimeDataTable
        {
            get { return this.tableLogTime; }
        }

        private void InitClass()
        {
            this.DataSetName = "LogDataSet";
            this.tableLogTime = new DataTable("logTimeDataTable");
            this.tableLogTime.Columns.Add("time", typeof(string));
            this.tableLogTime.Columns.Add("kind", typeof(string));
            this.tableLogTime.Columns.Add("action", typeof(string));
            this.tableLogTime.Columns.Add("media", typeof(string));
            this.tableLogTime.Columns.Add("result", typeof(string));
            this.Tables.Add(this.tableLogTime);
        }
    }
}
