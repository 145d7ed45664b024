/*
 * Backs a print-setup dialog. Query fetches the label names of the chosen Type into DataTable and
 * exposes them through the Data view. OK turns the paper and order-source flags into code strings
 * in PaperSize and OrderSource, then closes the dialog with a true result, and Cancel closes it
 * without one. The *Visi properties hold Visibility names as strings, all "Collapsed" at start, so
 * the related parts stay hidden until a caller changes them.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Data;
using System.Windows;

namespace TMS.Transport.ViewModels
{
    public class PrintViewModel : NotificationObject
    {
        #region 变量
        string _paperSizeVisi = "Collapsed";
        string _orderVisi = "Collapsed";

        string _printTempleteVisi = "Collapsed";
        string _printNumVisi = "Collapsed";
        string _lableName;
        string _type;
        System.Data.DataTable _dataTable;
        System.Data.DataView _data;
        /// <summary>
        /// The defaults pick thermal paper and the OrderPre source, so OK with nothing changed
        /// yields THERMAL_PAPER and ORDER_PER.
        /// </summary>
        bool _thermalPaper = true;
        /// <summary>
        /// Stays null until a caller assigns it, since nothing in this class fills it.
        /// </summary>
        int? _printNum;
        bool _a4 = false;
        bool _orderPre = true;
        bool _officialOrder = false;
        bool _orderPreFirst = false;
        bool _officialOrderFirst = false;
        string _paperSize;
        string _orderSource;
        #endregion

        #region 绑定命令 
        /// <summary>
        /// 查询命令
        /// </summary>
        public DelegateCommand QueryCommand { get; private set; }
        /// <summary>
        /// 确定命令
        /// </summary>
        public DelegateCommand<Window> OKCommand { get; private set; }
        /// <summary>
        /// 取消命令
        /// </summary>
        public DelegateCommand<Window> CancelCommand { get; private set; }


        #endregion

        #region 属性

        public string PaperSizeVisi
        {
            get { return _paperSizeVisi; }
            set
            {
                _paperSizeVisi = value;
                RaisePropertyChanged("PaperSizeVisi");
            }

        }
        public string OrderVisi
        {
            get { return _orderVisi; }
            set
            {
                _orderVisi = value;
                RaisePropertyChanged("OrderVisi");
            }

        }
        /// <summary>
        /// 模板可视化
        /// </summary>
        public string PrintTempleteVisi
        {
            get { return _printTempleteVisi; }
            set
            {
                _printTempleteVisi = value;
                RaisePropertyChanged("PrintTempleteVisi");
            }

        }
        /// <summary>
        /// 打印量可视化
        /// </summary>
        public string PrintNumVisi
        {
            get { return _printNumVisi; }
            set
            {
                _printNumVisi = value;
                RaisePropertyChanged("PrintNumVisi");
            }

        }
        /// <summary>
        /// 标签名称
        /// </summary>
        public string LableName
        {
            get { return _lableName; }
            set
            {
                _lableName = value;
                RaisePropertyChanged("LableName");

            }
        }
        /// <summary>
        /// 类型
        /// </summary>
        public string Type
        {
            get { return _type; }
            set
            {
                _type = value;
                RaisePropertyChanged("Type");
            }
        }
        /// <summary>
        /// 标签数据
        /// </summary>
        public System.Data.DataTable DataTable
        {
            get { return _dataTable; }
            set
            {
                _dataTable = value;
                RaisePropertyChanged("MyProperty");
            }
        }
        /// <summary>
        /// 数据查询
        /// </summary>
        public System.Data.DataView Data
        {
            get { return _data; }
            set
            {
                _data = value;
                RaisePropertyChanged("Data");
            }
        }
        /// <summary>
        /// 热敏纸
        /// </summary>
        public bool ThermalPaper
        {
            get { return _thermalPaper; }
            set
            {
                _thermalPaper = value;
                RaisePropertyChanged("ThermalPaper");
            }
        }

        /// <summary>
        /// 打印数量
        /// </summary>
        public int? PrintNum
        {
            get { return _printNum; }
            set
            {
                _printNum = value;
                RaisePropertyChanged("PrintNum");
            }
        }
        /// <summary>
        /// A4
        /// </summary>
        public bool A4
        {
            get { return _a4; }
            set
            {
                _a4 = value;
                RaisePropertyChanged("A4");
            }
        }
        /// <summary>
        /// 预录单
        /// </summary>
        public bool OrderPre
        {
            get { return _orderPre; }
            set
            {
                _orderPre = value;
                RaisePropertyChanged("OrderPre");
            }
        }
        /// <summary>
        /// 正式单
        /// </summary>
        public bool OfficialOrder
        {
            get { return _officialOrder; }
            set
            {
                _officialOrder = value;
                RaisePropertyChanged("OfficialOrder");
            }
        }
        /// <summary>
        /// 优先预录单
        /// </summary>
        public bool OrderPreFirst
        {
            get { return _orderPreFirst; }
            set
            {
                _orderPreFirst = value;
                RaisePropertyChanged("OrderPreFirst");
            }
        }
        /// <summary>
        /// 优先正式单
        /// </summary>
        public bool OfficialOrderFirst
        {
            get { return _officialOrderFirst; }
            set
            {
                _officialOrderFirst = value;
                RaisePropertyChanged("OfficialOrderFirst");
            }
        }
        /// <summary>
        /// 纸张规格
        /// </summary>
        public string PaperSize
        {
            get { return _paperSize; }
            set
            {
                _paperSize = value;
                RaisePropertyChanged("PaperSize");
            }
        }
        /// <summary>
        /// 订单来源
        /// </summary>
        public string OrderSource
        {
            get { return _orderSource; }
            set
            {
                _orderSource = value;
                RaisePropertyChanged("OrderSource");
            }
        }
        #endregion
        public PrintViewModel()
        {
            QueryCommand = new DelegateCommand(Query);
            OKCommand = new DelegateCommand<Window>(OK);
            CancelCommand = new DelegateCommand<Window>(Cancel);
        }
        #region 命令方法

        /// <summary>
        /// 查询
        /// </summary>
        public void Query()
        {
            // A null or empty Type skips the query and leaves Data as it was.
            if (!String.IsNullOrEmpty(Type))
            {
                try
                {
                    // Doubling single quotes keeps Type inside the SQL string literal: a'b becomes
                    // 'a''b'.
                    var _sql = string.Format("select name from t_label where type='{0}'", Type.Replace("'", "''"));
                    // Include.DataAccess.DataRequest must be assigned before this runs. Any
                    // failure is reported in the message box below.
                    DataTable = Include.DataAccess.DataRequest.Query(_sql, Common.Utils.DataColumnUtils.IsSelectedDefaultFalse);
                    // Data becomes a new view over the freshly loaded table, so the bound list
                    // shows the new names.
                    Data = DataTable.AsDataView();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        public void OK(Window win)
        {
            try
            {
                // The checks run in order and each true flag overwrites the previous result, so A4
                // beats thermal paper. With both false, PaperSize keeps its prior value, which is
                // null at first.
                if (ThermalPaper == true)
                {
                    PaperSize = "THERMAL_PAPER";
                }
                if (A4 == true)
                {
                    PaperSize = "A4_PAPER";
                }
                // The same last-wins order applies to the source: ORDER_FIRST outranks
                // ORDER_PER_FIRST, then ORDER, then ORDER_PER. For example, OrderPre and
                // OfficialOrderFirst both true give ORDER_FIRST.
                if (OrderPre)
                {
                    OrderSource = "ORDER_PER";
                }
                if (OfficialOrder)
                {
                    OrderSource = "ORDER";
                }
                if (OrderPreFirst)
                {
                    OrderSource = "ORDER_PER_FIRST";
                }
                if (OfficialOrderFirst)
                {
                    OrderSource = "ORDER_FIRST";
                }

                // Setting DialogResult on a window that was not shown modally throws, and the
                // catch reports it.
                win.DialogResult = true;
                win.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }
        }
        public void Cancel(Window win)
        {
            try
            {
                // A null parameter is ignored. Closing without setting DialogResult makes
                // ShowDialog return false.
                if (win != null)
                {
                    win.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
