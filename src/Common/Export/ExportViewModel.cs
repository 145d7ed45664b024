/*
 * Holds the rows, the columns and the file name that the export window binds to, and writes them
 * to an .xlsx workbook with NPOI when ExportCommand runs. The caller sets DataSouce, Columns and
 * Name before the command runs. Export walks Columns once for the header row and again for each
 * data row, so every cell sits under the header of the same index.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Win32;
using NPOI.XSSF.UserModel;
using System.Collections.Generic;
using System.Data;
using System.IO;

namespace Common.Export
{
    /// <summary>
    /// View model of the export window: the rows, the columns to show and save, and the default
    /// file name.
    /// </summary>
    public class ExportViewModel : NotificationObject
    {
        #region 变量
        DataTable _dataSouce;
        List<ExcelGridTextColumn> _columns;
        string _name;
        #endregion

        #region 绑定命令
        public DelegateCommand ExportCommand { get; private set; }
        #endregion

        #region 属性
        public DataTable DataSouce
        {
            get { return _dataSouce; }
            set
            {
                _dataSouce = value;
                RaisePropertyChanged("DataSouce");
            }
        }
        public List<ExcelGridTextColumn> Columns
        {
            get { return _columns; }
            set
            {
                _columns = value;
                RaisePropertyChanged("Columns");
            }
        }
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        #endregion

        public ExportViewModel()
        {
            ExportCommand = new DelegateCommand(Export);
        }

        #region 命令方法
        /// <summary>
        /// Saves the rows as an .xlsx file chosen in a save-file dialog, headers first.
        /// </summary>
        public void Export()
        {
            // The dialog suggests Name plus ".xlsx" as the file name, and the filter offers only
            // .xlsx files.
            var dialog = new SaveFileDialog { FileName = Name + ".xlsx", Filter = "Excel (*.xlsx)|*.xlsx" };
            // ShowDialog returns a nullable bool, so only an explicit true goes on; a cancelled
            // dialog writes nothing.
            if (dialog.ShowDialog() != true)
            {
                return;
            }
            var workbook = new XSSFWorkbook();
            // The sheet takes the same Name as the suggested file.
            var sheet = workbook.CreateSheet(Name);
            var header = sheet.CreateRow(0);
            for (int i = 0; i < Columns.Count; i++)
            {
                header.CreateCell(i).SetCellValue(Columns[i].Header);
            }
            for (int r = 0; r < DataSouce.Rows.Count; r++)
            {
                // Sheet row 0 holds the headers, so the table's row r goes one lower: table row 0
                // becomes sheet row 1.
                var row = sheet.CreateRow(r + 1);
                for (int i = 0; i < Columns.Count; i++)
                {
                    // Every value is written as text through ToString, so DBNull gives an empty
                    // cell. A Field that is not a column of the table throws here.
                    row.CreateCell(i).SetCellValue(DataSouce.Rows[r][Columns[i].Field].ToString());
                }
            }
            // FileMode.Create replaces any file already at the chosen path.
            using (var stream = new FileStream(dialog.FileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }
        #endregion
    }
}
