/*
 * Runs a scanning screen where the operator first scans a main waybill, held in MwbNum with its
 * database Id, and then scans individual waybills. Each of those waybills is registered against
 * that master through a server call and shown as a row in the Data grid. Query is the handler for
 * each scan: when the scanned text is not a master number but a master is already active, it
 * passes the scan to FastInAndFastOut, which checks the waybill against pre-recorded orders and
 * then calls Save. Save posts the order, reads the returned code, logs activity records, appends a
 * row built by QueryOne and may print a label. MwbNum, Id and Data stay in place across scans
 * until Clear runs or the operator switches to another master; Delete, Complete and Export all
 * work on that state, and feedback is given through Message, IsSuccess and spoken prompts.
 */
using Common.Utils;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using Spire.Pdf;
using System.IO;
using Common.Export;
using TMS.Transport.Include;
using static TMS.Transport.Include.DataAccess;
using TMS.Transport.Models;
using TMS.Transport.Views;

namespace TMS.Transport.ViewModels
{
    /// <summary>
    /// Prism's NotificationObject supplies RaisePropertyChanged, which every setter below calls so
    /// that bound WPF controls refresh whenever a value is assigned, even when the new value equals
    /// the old one.
    /// </summary>
    public class OrderForwardingViewModel : NotificationObject
    {
        private bool _isLoading;
        /// <summary>
        /// All six commands are created in the constructor without a can-execute predicate, so the
        /// view never disables them; each handler checks its own preconditions instead.
        /// </summary>
        public DelegateCommand ScanWayBillNumberCommand { get; private set; }
        public DelegateCommand DeleteCommand { get; private set; }
        public DelegateCommand CompleteCommand { get; private set; }
        public DelegateCommand ClearCommand { get; private set; }
        public DelegateCommand ExportCommand { get; private set; }
        public DelegateCommand SettingCommand { get; private set; }

        /// <summary>
        /// There is no backing field, so every read goes back to SerializeUtils.Get; Save reads
        /// only IsAutoPrint from it.
        /// </summary>
        OrderInputPreSettingModel SettingValue
        {
            get
            {
                return Common.Utils.SerializeUtils.Get<OrderInputPreSettingModel>();
            }
        }
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                this.RaisePropertyChanged("IsLoading");
            }
        }
        /// <summary>
        /// Grid contents for the active master; Save replaces the whole instance after adding a
        /// row, and that replacement is what raises the change notification the grid rebinds on.
        /// </summary>
        private DataTable _data;
        public DataTable Data
        {
            get { return _data; }
            set
            {
                _data = value;
                this.RaisePropertyChanged("Data");
            }
        }

        private DataRowView _row;
        /// <summary>
        /// Currently selected grid row; Print takes its WaybillNum in preference to the input box,
        /// and Delete refuses to run while it is null.
        /// </summary>
        public DataRowView Row
        {
            get { return _row; }
            set
            {
                _row = value;
                this.RaisePropertyChanged("Row");
            }
        }

        private bool _isChecked = true;

        /// <summary>
        /// Reading this property also sets Visi ("Collapsed" when false, "Visible" when true), so
        /// Visi only changes when something reads IsChecked, for example a binding reacting to the
        /// change notification the setter raises.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                if (!_isChecked)
                {
                    this.Visi = "Collapsed";
                }
                else
                {
                    this.Visi = "Visible";
                }
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                this.RaisePropertyChanged("IsChecked");
            }
        }

        private string _visi;
        /// <summary>
        /// Holds a visibility name as text; it is only written by the IsChecked getter.
        /// </summary>
        public string Visi
        {
            get { return _visi; }
            set
            {
                _visi = value;
                this.RaisePropertyChanged("Visi");
            }
        }

        private int? _id;

        /// <summary>
        /// Database id of the active main waybill, looked up by Query when a master is accepted;
        /// Complete needs it to be non-null, and Clear resets it.
        /// </summary>
        public int? Id
        {
            get { return _id; }
            set { _id = value; this.RaisePropertyChanged("Id"); }
        }

        private string _waybillNum;
        /// <summary>
        /// Bound scan input; ClearData sets it to null after most scans, and FastInAndFastOut may
        /// replace it with a normalised or canonical waybill number before Save reads it.
        /// </summary>
        public string WaybillNum
        {
            get { return _waybillNum; }
            set { _waybillNum = value; this.RaisePropertyChanged("WaybillNum"); }
        }

        private string _message;
        public string Message
        {
            get { return _message; }
            set { _message = value; this.RaisePropertyChanged("Message"); }
        }

        private bool? _isSuccess;

        public bool? IsSuccess
        {
            get { return _isSuccess; }
            set { _isSuccess = value; this.RaisePropertyChanged("IsSuccess"); }  
        }

        private string _mwbNum;
        /// <summary>
        /// Number of the active main waybill; Query treats null or empty as "no master chosen yet",
        /// which decides whether a scan that is not a master is accepted or rejected.
        /// </summary>
        public string MwbNum
        {
            get { return _mwbNum; }
            set { _mwbNum = value; this.RaisePropertyChanged("MwbNum"); }
        }
        private string _expressModelCode;

        public string ExpressModelCode
        {
            get { return _expressModelCode; }
            set { _expressModelCode = value;this.RaisePropertyChanged("ExpressModelCode"); }
        }
        private string _expressName;

        public string ExpressName
        {
            get { return _expressName; }
            set { _expressName = value; this.RaisePropertyChanged("ExpressName"); }
        }

        private string _des;
        public string Des
        {
            get { return _des; }
            set { _des = value; RaisePropertyChanged("Des"); }
        }

        private bool _isPackageFocus;
        public bool IsPackageFocus
        {
            get { return _isPackageFocus; }
            set
            {
                _isPackageFocus = value;
                this.RaisePropertyChanged("IsPackageFocus");
            }
        }
        private bool _isWaybillnumberFocus;
        /// <summary>
        /// Set to true after each scan so the view can return focus to the input box; because the
        /// setter raises the notification on every assignment, repeating true still triggers it.
        /// </summary>
        public bool IsWaybillnumberFocus
        {
            get { return _isWaybillnumberFocus; }
            set
            {
                _isWaybillnumberFocus = value;
                this.RaisePropertyChanged("IsWaybillnumberFocus");
            }
        }
        private string _transferNum;
        /// <summary>
        /// Filled only by Save for result code 110, just before PrintTransNum reads it.
        /// </summary>
        public string TransferNum
        {
            get { return _transferNum; }
            set { _transferNum = value;this.RaisePropertyChanged("TransferNum"); }
        }

        /// <summary>
        /// Builds the grid schema. QueryOne fills IsSelected, Idx, ID, OperatingTime, WaybillNum,
        /// TransferNum, CustomsNumber and PackageNum; MultiplePieces, Pieces and Weight are never
        /// assigned in this class and stay DBNull on rows added here.
        /// </summary>
        public OrderForwardingViewModel()
        {
            Data = new DataTable();
            Data.Columns.Add("IsSelected", typeof(bool));
            Data.Columns.Add("MultiplePieces", typeof(int));
            Data.Columns.Add("Idx", typeof(int));
            Data.Columns.Add("ID", typeof(int));
            Data.Columns.Add("OperatingTime", typeof(DateTime));
            Data.Columns.Add("WaybillNum", typeof(string));
            Data.Columns.Add("TransferNum", typeof(string));
            Data.Columns.Add("CustomsNumber", typeof(string));
            Data.Columns.Add("PackageNum", typeof(string));
            Data.Columns.Add("Pieces", typeof(int));
            Data.Columns.Add("Weight", typeof(decimal));
            ScanWayBillNumberCommand = new DelegateCommand(Query);
            ExportCommand = new DelegateCommand(Export);
            ClearCommand = new DelegateCommand(Clear);
            SettingCommand = new DelegateCommand(Setting);
            DeleteCommand = new DelegateCommand(Delete);
            CompleteCommand = new DelegateCommand(Complete);
        }

        

        /// <summary>
        /// Decides what a scan means. For example, with no master active, scanning an existing
        /// master "M1" whose status is "1" makes it the master. Scanning "W1", which is not a
        /// master, then goes to FastInAndFastOut. Scanning another open master "M2" asks whether to
        /// switch, and scanning "M1" again only reports that it is already in progress.
        /// </summary>
        public void Query()
        {
            // Empty input is rejected with a spoken prompt, and no query is made.
            if (string.IsNullOrEmpty(this.WaybillNum))
            {
                this.IsSuccess = false;
                this.Message = Include.Language.Get("Lang.PleaseScanningBarcode");

                Speech.SpeakAsync(Message);
                return;
            }
            // The scanned text is passed as a positional parameter; the result dictionary is keyed
            // by the upper-case column names, which is why MWB_NUM and STATUS are read below.
            var sql = $@"select w.mwb_num,w.status from t_main_waybill w where w.mwb_num=?";
            var dic = DataRequest.QueryDictionary(sql, new object[] { this.WaybillNum }, true);
            // The scan matched no master while one is active, so it is handled as a waybill to
            // register under that master.
            if (dic["MWB_NUM"]==null && !string.IsNullOrEmpty(this.MwbNum))
            {
                FastInAndFastOut();
            }
            else if (dic["MWB_NUM"] == null && string.IsNullOrEmpty(this.MwbNum))
            {
                // No master is active and the scan is not one, so the operator is asked to scan a
                // master first; only the input text is cleared here, and the focus flag is not
                // touched.
                this.Message = Include.Language.Get("Lang.ScanMW");

                this.IsSuccess = false;
                Speech.SpeakAsync(Message);
                WaybillNum = "";

            }
            else if (dic["MWB_NUM"].ToString()!=null && dic["STATUS"].ToString()!="1")
            {
                // A master exists but its status is not "1": status "2" gives the "completed"
                // message and any other value gives the "deleted" message, and the master is not
                // accepted.
                Speech.SpeakAsync(Include.Language.Get("Lang.Failed"));
                this.Message = dic["STATUS"].ToString()=="2"? Include.Language.Get("Lang.TheTotalOrderNumberHasBeenCompleted"): Include.Language.Get("Lang.TheTotalOrderNumberHasBeenDeleted");

                this.IsSuccess = false;
                ClearData();
            }
            else if (string.IsNullOrEmpty(this.MwbNum))
            {

                // First master of the session: its Id is fetched with a second query on the same
                // number, and the grid is left as it is.
                this.MwbNum = dic["MWB_NUM"].ToString();
                this.Id = Converter.Convert<int?>(DataRequest.QueryDictionary("select w.id from t_main_waybill w where w.mwb_num=?", new object[] { this.MwbNum })["ID"]);
                this.Message = Include.Language.Get("Lang.ScanSuccess");
                    Speech.SpeakAsync(Message);

                this.IsSuccess = true;
                ClearData();

            }
            else if
                (this.MwbNum != dic["MWB_NUM"].ToString())
            {
                // A different open master was scanned while one is active. Confirming switches to
                // it and empties the grid, since the existing rows belong to the old master.
                // Declining keeps the old master and only clears the input.
                if (MessageBox.Show(Include.Language.Get("Lang.ScanNewMW"), Include.Language.Get("Lang.Title.Alert"), MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    this.MwbNum = dic["MWB_NUM"].ToString();
                    this.Id = Converter.Convert<int?>(DataRequest.QueryDictionary("select w.id from t_main_waybill w where w.mwb_num=?", new object[] { this.MwbNum })["ID"]);
                    Speech.SpeakAsync(Include.Language.Get("Lang.ScanSuccess"));

                    this.IsSuccess = true;
                    this.Data.Clear();
                    ClearData();
                }
                else
                {
                    ClearData();
                    return;
                }
            }
            else if
                (this.MwbNum== dic["MWB_NUM"].ToString())
            {
                // Rescanning the active master changes nothing apart from the message and clearing
                // the input.
                this.Message = Include.Language.Get("Lang.MWIsWoking");
              

                this.IsSuccess=false;
                Include.Speech.SpeakAsync(Message);
                ClearData();
            }

        }
        /// <summary>
        /// Validates a waybill scan and registers it: normalise the number, refuse it if an order
        /// already exists, look up its pre-recorded order, copy the express model and description
        /// from that order, then call Save. Any exception thrown along the way, including one from
        /// Save's printing path before its own try, ends in a message box.
        /// </summary>
        public void FastInAndFastOut()
        {
            try
            {
                if (string.IsNullOrEmpty(WaybillNum))
                {
                    this.IsSuccess = false;
                    this.Message = Include.Language.Get("Lang.ScanWaybillNumber");
                    Speech.SpeakAsync(Message);
                    return;
                  
                }
                // When WaybillNumberRule.ReturnNo yields a non-empty value, that value replaces
                // the input; otherwise the raw scan is kept.
                string noStr = Include.WaybillNumberRule.ReturnNo(WaybillNum);
                if (!string.IsNullOrEmpty(noStr))
                {
                    WaybillNum = noStr;
                }
                // A non-empty text from VerifyTheData means an order already exists for this
                // number, so the scan stops here with that text as the message.
                var s = VerifyTheData(WaybillNum.Trim());
                if (s != "")
                {
                    this.IsSuccess = false;
                    this.Message = s;
                    Include.Speech.SpeakAsync(Include.Speech.Setting.CheckIn.OrderProcessed);
                    ClearData();
                    return;
                }
                // Only WAYBILL_NUM, EXPRESS_MODEL_CODE, EXPRESS_MODEL_NAME and DES are read from
                // this row below; the joins are all left joins, so a pre-order without a client,
                // service type, model or price still returns a row.
                var sql = $@"
                    select t.id,
                           t.client_id,
                           t.express_model_code,
                           t3.volumetric_method,
                           t3.volumetric_ratio,
                           t3.volumetric_type,
                           t4.discount          as price_discount,
                           t4.customs_fee,
                           t4.fuel_fee,
                           t3.name              as express_model_name,
                           t3.status as express_model_status,
                           t3.volumetric_rule,
                           t3.volumetric_validated,
                           t1.name              as client_name,
                           t1.manager_name,
                           t.cargo_type,
                           t.service_type_id,
                           t2.name              as service_type_name,
                           nvl(t.weight,0) weight,
                           t.des,
                           t.pieces,
                           t.waybill_num,
                           t.transfer_num,
                           t.refer_num,
                           t.source,
                           t.memo
                      from t_order_pre t
                      left join (select * from t_client c where upper( c.feature)!=upper( 'test') or c.feature is null) t1
                        on t.client_id = t1.id
                      left join t_service_type t2
                        on t.service_type_id = t2.id
                      left join t_express_model t3
                        on t.express_model_code = t3.code
                      left join t_price t4 
                        on t3.price_list_id = t4.id
                     where 1 = 1
                        ";
                // Appended after "where 1 = 1". Because AND binds tighter than OR, this reads as
                // (1 = 1 and waybill_num = ?) or transfer_num = ?, so a match on either column is
                // found; both parameters get the same scanned value.
                var sql2 = "and t.waybill_num =? or t.transfer_num =?";
                var dic = DataRequest.QueryDictionary(sql + sql2, new object[] { WaybillNum, WaybillNum }, true);
                // No pre-recorded order: the failure is shown and spoken, and an IN_NOTEXISTS
                // activity is posted. Both server outcomes clear the input, but an exception from
                // the post returns without clearing it.
                if (dic["WAYBILL_NUM"] == null)
                {
                    this.IsSuccess = false;
                    this.Message = Speech.Setting.CheckIn.OrderRequired;
                    Speech.SpeakAsync(Speech.Setting.CheckIn.OrderRequired);
                    try
                    {
                        var data2 = JsonConvert.SerializeObject(new
                        {
                            status = "IN_NOTEXISTS",
                            waybillNum = Converter.Convert<string>(WaybillNum),
                            remark = "预录单不存在",
                            warehouse = Application.Current.Properties["OrganizationName"].ToString(),
                        });
                        if (DataRequest.Post<int?>("/orderActivity/add", data2, 300000).Status == "success")
                        {
                            ClearData();
                            return;
                        }
                        else
                        {
                            ClearData();
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        return;
                    }
                }
                // The input is replaced with the order's own waybill number, so scanning a
                // transfer number still registers the order under its waybill number.
                this.WaybillNum = Converter.Convert<string>(dic["WAYBILL_NUM"]);

                // These fields are only overwritten when the row has a value, so a blank column
                // leaves the previous scan's value in place for Save to send.
                if (!string.IsNullOrEmpty(Converter.Convert<string>(dic["EXPRESS_MODEL_CODE"])))
                {
                    this.ExpressModelCode = Converter.Convert<string>(dic["EXPRESS_MODEL_CODE"]);
                }

                if (!string.IsNullOrEmpty(Converter.Convert<string>(dic["EXPRESS_MODEL_NAME"])))
                {
                    this.ExpressName = Converter.Convert<string>(dic["EXPRESS_MODEL_NAME"]);
                }

                if (!string.IsNullOrEmpty(Converter.Convert<string>(dic["DES"])))
                {
                    this.Des = Converter.Convert<string>(dic["DES"]);
                }
                this.Save();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

           
        }
        /// <summary>
        /// Posts the current waybill, description, master and express model to the server and acts
        /// on the returned code. Codes 1 and 11 report success, 100 and 110 report success and log
        /// an IN activity, 2 asks for clearance and 3 logs an oversize activity. A failed status
        /// logs an IN_ABNORMAL activity whenever a code is present. Most paths finish with
        /// ClearData.
        /// </summary>
        public void Save()
        {
            var data = new
            {
                waybillNum = Converter.Convert<string>(this.WaybillNum),
                des = this.Des,
                mwbNum = Converter.Convert<string>(this.MwbNum),
                expressModelCode= this.ExpressModelCode
            };
            // The payload is checked rather than the property, so the value that would be sent is
            // the one tested.
            if (string.IsNullOrWhiteSpace(data.waybillNum))
            {
                this.IsSuccess = false;
                this.Message = Language.Get("Lang.Tips.DataRequired");

                return;
            }
            try
            {
                var json = JsonConvert.SerializeObject(data);
                var result = DataRequest.Post<ReturnData>("/order/addByPre", json, 300000);
                // A null result returns straight away, without clearing the input or changing the
                // message.
                if (result == null)
                {
                    return;
                }
                if (result.Status == "success")
                {
                    // Code 11 appends the need-to-print text to the size warning, while code 1
                    // shows the warning alone; neither of these codes posts an activity record.
                    if (Converter.Convert<int>(result.Data.Code) == 1 || Converter.Convert<int>(result.Data.Code) == 11)
                    {
                        this.IsSuccess = true;
                        if (Converter.Convert<int?>(result.Data.Code) == 11)
                        {
                            this.Message = Speech.Setting.CheckIn.SizeRequiredWarn + Language.Get("Lang.NeedPrintLable");
                        }
                        else
                        {
                            this.Message = Speech.Setting.CheckIn.SizeRequiredWarn;
                        }
                        Speech.SpeakAsync(Message);
                        this.IsSuccess = true;
                        // The row is added on the UI thread. Data is then replaced with
                        // DefaultView.ToTable(), which copies the rows in the view's current order
                        // into a new table, so the setter fires and the grid rebinds.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            this.Data.Rows.Add(this.QueryOne(data.waybillNum));
                            this.Data = this.Data.DefaultView.ToTable();
                        });
                        // Auto-print runs after the row is added and before the input is cleared,
                        // so Print can still fall back to WaybillNum when no grid row is selected.
                        if (SettingValue.IsAutoPrint)
                        {
                            Print();
                        }
                    }
                    else
                    {
                        // Codes 1 and 11 are taken by the branch above, so in practice only 100
                        // and 110 reach this block.
                        if (Converter.Convert<int?>(result.Data.Code) == 1 || Converter.Convert<int?>(result.Data.Code) == 11 || Converter.Convert<int?>(result.Data.Code) == 100 || Converter.Convert<int?>(result.Data.Code) == 110)
                        {
                            
                            this.IsSuccess = true;
                            if (Converter.Convert<int?>(result.Data.Code) == 110)
                            {
                                // For code 110 the scanned number is used as the transfer number,
                                // and its label is printed before the success message is set.
                                this.TransferNum = data.waybillNum;
                                PrintTransNum();
                                this.Message = Language.Get("Lang.DoSuccess");
                            }
                            else
                            {
                                this.Message = Speech.Setting.CheckIn.InputSuccess;
                            }
                            Speech.SpeakAsync(Message);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                this.Data.Rows.Add(this.QueryOne(data.waybillNum));
                                this.Data = this.Data.DefaultView.ToTable();
                            });
                            if (SettingValue.IsAutoPrint)
                            {
                                Print();
                            }

                            var data2 = JsonConvert.SerializeObject(new
                            {
                                status = "IN",
                                waybillNum = Converter.Convert<string>(WaybillNum),
                                remark = "入库成功",
                                warehouse = Application.Current.Properties["OrganizationName"].ToString(),
                            });
                            DataRequest.Post<int?>("/orderActivity/add", data2, 300000);

                        }
                        // Code 2 only sets and speaks a message; no row is added and no activity
                        // is posted.
                        if (Converter.Convert<int?>(result.Data.Code) == 2)
                        {
                            this.IsSuccess = false;
                            this.Message = Speech.Setting.CheckIn.PassRequired;
                            Speech.SpeakAsync(Speech.Setting.CheckIn.PassRequired);
                          
                        }
                        // Code 3 posts an oversize activity and then blocks on a message box until
                        // the operator closes it. Any code not listed here leaves Message holding
                        // its previous text.
                        if (Converter.Convert<int?>(result.Data.Code) == 3)
                        {
                            var data2 = JsonConvert.SerializeObject(new
                            {
                                status = "IN_OVERSIZED",
                                waybillNum = Converter.Convert<string>(WaybillNum),
                                remark = "包裹超规",
                                warehouse = Application.Current.Properties["OrganizationName"].ToString(),
                            });
                            DataRequest.Post<int?>("/orderActivity/add", data2, 300000);
                            Message = Include.Language.Get("Lang.Speech.CheckIn.AbnormalCost");
                            MessageBox.Show(Message);
                        }

                    }

                }
                else
                {
                    // A failed status without data shows the status text plus either a translated
                    // provider-mismatch text (only for that exact server message) or the server's
                    // own message.
                    if (result.Data == null)
                    {
                        IsSuccess = false;
                        Speech.SpeakAsync(Language.Get("Lang.DoFailed"));
                        if (result.Message == "The order does not match the service provider.")
                        {
                            this.Message = result.Status + Language.Get("Lang.TheTotalOrderNumberDoesNotMatchTheOrderServiceProviderAndCannotBeOperated");
                        }
                        else
                        {
                            Message = result.Status + result.Message;
                        }

                        ClearData();
                        return;
                    }
                    // With a code present, an IN_ABNORMAL activity is always posted, and code 3
                    // posts IN_OVERSIZED before it; the AbnormalCost text set for code 3 is
                    // replaced a few lines later by result.Message.
                    if (Converter.Convert<int?>(result.Data.Code) != null)
                    { 
                        if (Converter.Convert<int?>(result.Data.Code) == 3)
                        {
                            var data2 = JsonConvert.SerializeObject(new
                            {
                                status = "IN_OVERSIZED",
                                waybillNum = Converter.Convert<string>(WaybillNum),
                                remark = "包裹超规",
                                warehouse = Application.Current.Properties["OrganizationName"].ToString(),
                            });
                            DataRequest.Post<int?>("/orderActivity/add", data2, 300000);
                            Message = Include.Language.Get("Lang.Speech.CheckIn.AbnormalCost");
                        }

                        var data3 = JsonConvert.SerializeObject(new
                        {
                            status = "IN_ABNORMAL",
                            waybillNum = Converter.Convert<string>(WaybillNum),
                            remark = "入库失败",
                            warehouse = Application.Current.Properties["OrganizationName"].ToString(),
                        });
                        DataRequest.Post<int?>("/orderActivity/add", data3, 300000);
                    }
                    IsSuccess = false;
                    this.Message = result.Message;
                   

                    Speech.SpeakAsync(Language.Get("Lang.DoFailed"));


                }
                // Reached by every branch that does not return early, success or failure, so the
                // input is emptied ready for the next scan.
                ClearData();
                this.IsWaybillnumberFocus = true;
            }
            catch (Exception ex)
            {
                // Network or conversion errors, including a Base64 decode failure in
                // PrintTransNum, land here with a spoken prompt and a message box.
                Speech.SpeakAsync(Include.Speech.Setting.Exception);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds, but does not attach, a grid row for the order that matches the number in any of
        /// waybill, reference, transfer or customs number; the same value is bound to all four
        /// placeholders.
        /// </summary>
        public DataRow QueryOne(string waybillnum)
        {
            var sql = @"select o.WAYBILL_NUM, o.TRANSFER_NUM, o.CUSTOMS_NUM, o.ID
                              from t_order o
                             where o.WAYBILL_NUM = ?
                                or o.REFER_NUM = ?
                                or o.TRANSFER_NUM =?
                                or o.CUSTOMS_NUM = ?
                            ";
            var dic = DataRequest.QueryDictionary(sql, new string[] { waybillnum, waybillnum, waybillnum, waybillnum });
            // NewRow gives a row with Data's schema that is not yet part of Data.Rows; Save adds
            // it.
            DataRow row = this.Data.NewRow();

            // IsSelected must hold a boolean, because Delete runs bool.Parse on its text for every
            // row.
            row["IsSelected"] = false;
            // Idx is the current row count plus one, e.g. 3 rows gives 4; it is not recomputed
            // after Delete, so numbers can have gaps.
            row["Idx"] = this.Data.Rows.Count+1;
            row["ID"] = Converter.Convert<int?>(dic["ID"]);
            row["OperatingTime"] = DateTime.Now;
            row["WaybillNum"] = Converter.Convert<string>(dic["WAYBILL_NUM"]);

            row["TransferNum"] = Converter.Convert<string>(dic["TRANSFER_NUM"]);
            row["CustomsNumber"] = Converter.Convert<string>(dic["CUSTOMS_NUM"]);
            // PackageNum holds the active master number, not a value from the order row.
            row["PackageNum"] = this.MwbNum;


            return row;
        }

        /// <summary>
        /// Empties the input and asks for focus to return to it; the grid and the master stay as
        /// they are.
        /// </summary>
        public void ClearData()
        {
            this.WaybillNum = null;
            this.IsWaybillnumberFocus = true;
        }
        /// <summary>
        /// Returns an empty string when no order has this waybill or transfer number; otherwise it
        /// returns the number, an "ordered" text and the creation time, e.g. "W1" plus the ordered
        /// text plus " " plus the time label plus ":" plus "2024-01-05 09:30" style output from the
        /// yyyy-MM-dd HH:mm format.
        /// </summary>
        public string VerifyTheData(string WaybillNum)
        {
            string message = "";
            var sql = "select t.waybill_num,t.create_date from t_order t where t.waybill_num=? or t.transfer_num=?";
            var dic = DataRequest.QueryDictionary(sql, new object[] { WaybillNum, WaybillNum }, true);
            if (dic["WAYBILL_NUM"] != null)
            {
                message = WaybillNum + Include.Language.Get("Lang.Ordered") +" "+ Include.Language.Get("Lang.OperationTime")+":" + Converter.Convert<DateTime>(dic["CREATE_DATE"]).ToString("yyyy-MM-dd HH:mm");
            }

            return message;
        }

        #region 打印转单号
        /// <summary>
        /// Fetches the transfer-number label as Base64 PDF text, writes it under a DownloadTemplate
        /// folder in the current directory and sends it straight to the default printer; if
        /// printing throws, the file is opened with its default program instead.
        /// </summary>
        private void PrintTransNum()
        {
            if(string.IsNullOrEmpty(TransferNum))
            {
                return;
            }
            var data = JsonConvert.SerializeObject(new Dictionary<string,object>(){{"source","ORDER"},{"transferNum",TransferNum}});
            var result = DataRequest.Post<string>("/label/transferNum", data, 300000);
            if (result.Status == "success" && !string.IsNullOrEmpty(result.Data))
            {
                string filePath = System.Environment.CurrentDirectory + "\\DownloadTemplate";
                // The yyyyMMddHHmmss stamp gives each label its own file, except for two labels
                // for the same number within the same second.
                string name = filePath + "\\转单号-" + TransferNum + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";

                // Spaces are turned back into '+' before decoding; Convert.FromBase64String skips
                // whitespace, so a '+' that arrived as a space would otherwise drop a character
                // and corrupt the bytes. The decode sits outside the try below, so invalid text
                // throws to the caller.
                result.Data = result.Data.Replace(' ', '+');
                byte[] arr = Convert.FromBase64String(result.Data);
                try
                {
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    // File.Create makes or truncates the file and closes it at once; the
                    // FileStream with FileMode.Create then writes the decoded bytes into it.
                    File.Create(name).Close();
                    using (FileStream fsWrite = new FileStream(name, FileMode.Create, FileAccess.Write))
                    {
                        fsWrite.Write(arr, 0, arr.Length);
                        fsWrite.Flush();
                        fsWrite.Close();
                    }
                    PdfDocument doc = new PdfDocument();
                    if (!File.Exists(name))
                    {
                        MessageBox.Show(Language.Get("Lang.Alert.NotExist", TransferNum + ".pdf"));
                        return;
                    }
                    try
                    {
                        doc.LoadFromFile(name);
                        PrintDocument printDoc = doc.PrintDocument;
                        // StandardPrintController prints without the progress dialog that the
                        // default controller shows.
                        printDoc.PrintController = new StandardPrintController();
                        printDoc.Print();
                        doc.Close();
                    }
                    catch (Exception ex)
                    {
                        Process.Start(name);
                        doc.Close();
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            else
            {
                MessageBox.Show(Language.Get("Lang.PrintFail") + result.Message);
            }
        }
        #endregion

        #region 打印面单

        /// <summary>
        /// Prints the order label in one of two ways, depending on whether the localised
        /// "server.url" value equals one fixed address. In the first way the label is requested
        /// from /label/order and printed silently. In the second the operator picks paper size,
        /// source and template in PrintWindow, and the PDF from /label is opened in its default
        /// program.
        /// </summary>
        private void Print()
        {
            if (Language.Get("server.url") == "http://203.0.113.10:8019")
            {
                string barCode = string.Empty;
                // A selected grid row supplies the number to print; without one, the current input
                // is used.
                if (Row != null)
                {

                    barCode = Row["WaybillNum"].ToString();

                }
                else
                {
                    barCode = WaybillNum;
                }

                if (string.IsNullOrWhiteSpace(barCode))
                {
                    MessageBox.Show(TMS.Transport.Include.Language.Get("Lang.PleaseCheckTheData"));
                    return;
                }

                var json = JsonConvert.SerializeObject(new { waybillNum = barCode });
                // In this branch a failed status shows nothing to the operator, unlike the other
                // branch.
                var result = DataRequest.Post<object>("/label/order", json, 300000);


                if (result.Status == "success")
                {
                    string filePath = System.Environment.CurrentDirectory;
                    string file = filePath + "\\DownloadTemplate";
                    // The PDF goes into the current directory itself, while the DownloadTemplate
                    // folder above is only created.
                    string name = filePath + "\\面单-" + WaybillNum + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";
                    result.Data = result.Data.ToString().Replace(' ', '+');
                    byte[] arr = Convert.FromBase64String(result.Data.ToString());
                    try
                    {
                        if (!Directory.Exists(file))
                        {
                            Directory.CreateDirectory(file);
                        }
                        File.Create(name).Close();
                        using (FileStream fsWrite = new FileStream(name, FileMode.Create, FileAccess.Write))
                        {
                            fsWrite.Write(arr, 0, arr.Length);
                            fsWrite.Flush();
                            fsWrite.Close();
                        }
                        PdfDocument doc = new PdfDocument();
                        if (!File.Exists(name))
                        {
                            MessageBox.Show(TMS.Transport.Include.Language.Get("Lang.Alert.NotExist", WaybillNum + ".pdf"));
                            return;
                        }
                        try
                        {
                            doc.LoadFromFile(name);
                            PrintDocument printDoc = doc.PrintDocument;
                            printDoc.PrintController = new StandardPrintController();
                            printDoc.Print();
                            doc.Close();
                        }
                        catch (Exception ex)
                        {
                            Process.Start(name);
                            doc.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
            else
            {
                try
                {

                    string barCode = string.Empty;
                    if (Row != null)
                    {

                        barCode = Row["WaybillNum"].ToString();

                    }
                    else
                    {
                        barCode = WaybillNum;
                    }

                    if (string.IsNullOrWhiteSpace(barCode))
                    {
                        MessageBox.Show(Include.Language.Get("Lang.PleaseCheckTheData"));
                        return;
                    }
                    var data = new Dictionary<string, object>();

                    // The print dialog's view model is set to show its paper-size, order and
                    // template sections and is told the label is for an ORDER before the dialog
                    // opens.
                    PrintWindow printWindow = new PrintWindow();
                    (printWindow.DataContext as PrintViewModel).PaperSizeVisi = "Visible";
                    (printWindow.DataContext as PrintViewModel).OrderVisi = "Visible";
                    (printWindow.DataContext as PrintViewModel).PrintTempleteVisi = "Visible";
                    (printWindow.DataContext as PrintViewModel).Type = "ORDER";
                    // Only a confirmed dialog returns true; cancelling or closing it ends the
                    // method with nothing requested.
                    if (printWindow.ShowDialog() == true)
                    {
                        string paperSize = (printWindow.DataContext as PrintViewModel).PaperSize;
                        string orderSource = (printWindow.DataContext as PrintViewModel).OrderSource;
                        string lableName = (printWindow.DataContext as PrintViewModel).LableName;
                        // The dialog's choices are sent together with the barcode, and type "PDF"
                        // asks for the Base64 PDF text decoded below.
                        data.Add("waybillNum", barCode);
                        data.Add("size", paperSize);
                        data.Add("type", "PDF");
                        data.Add("source", orderSource);
                        data.Add("labelName", lableName);
                        var datajson = JsonConvert.SerializeObject(data);
                        var result = DataRequest.Post<string>("/label", datajson, 300000);
                        if (result.Status == "success" && !string.IsNullOrEmpty(result.Data))
                        {
                            string filePath = System.Environment.CurrentDirectory + "\\DownloadTemplate";
                            string name = filePath + "\\面单-" + WaybillNum + DateTime.Now.ToString("yyyyMMddHHmmss") + ".pdf";

                            result.Data = result.Data.Replace(' ', '+');
                            byte[] arr = Convert.FromBase64String(result.Data);
                            try
                            {
                                if (!Directory.Exists(filePath))
                                {
                                    Directory.CreateDirectory(filePath);
                                }
                                File.Create(name).Close();
                                using (FileStream fsWrite = new FileStream(name, FileMode.Create, FileAccess.Write))
                                {
                                    fsWrite.Write(arr, 0, arr.Length);
                                    fsWrite.Flush();
                                    fsWrite.Close();
                                }

                                // In this branch the file is opened in its default program,
                                // leaving the printing to the operator.
                                Process.Start(name);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                            }
                        }
                        else
                        {
                            MessageBox.Show(Include.Language.Get("Lang.PrintFail") + result.Message);
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        #endregion

        #region 删除
        /// <summary>
        /// Removes the ticked rows from the master on the server and then from the grid. A current
        /// Row is required before anything happens, but the rows acted on are those whose
        /// IsSelected is true.
        /// </summary>
        public void Delete()
        {
            if (Row == null)
            {
                MessageBox.Show(Language.Get("Lang.PleaseCheckTheData"));
                return;
            }

            // bool.Parse needs "True" or "False"; rows added by QueryOne always hold false, so
            // they parse.
            var waybillNumList = Data.AsEnumerable().Where(i => bool.Parse(i["IsSelected"].ToString())).Select(i => i["WaybillNum"].ToString()).ToList();
            if (waybillNumList != null)
            {
                if (MessageBox.Show(Language.Get("Lang.Alert.ConfirmDeleteSelected", "Lang.Order"),
                        Language.Get("Lang.Title.Alert"), MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    var request = new List<object>();
                    foreach (var item in waybillNumList)
                    {
                        var model = new Dictionary<string, string>();

                        // Each request entry puts a waybill number under the key "id".
                        model.Add("id", item);

                        request.Add(model);
                    }
                    var requestJson = JsonConvert.SerializeObject(request);
                    // Unlike the other posts in this class, this one passes no timeout argument.
                    var result = DataRequest.Post<int?>("/mainwaybill/deleteItem", requestJson);
                    if (result.Status == "success")
                    {
                        // After a removal the next row moves into index i, so i is stepped back to
                        // recheck it; with rows 0 and 1 ticked, removing row 0 sets i to -1, the
                        // loop raises it to 0, and the former row 1 is checked next.
                        for (int i = 0; i < this.Data.Rows.Count; i++)
                        {
                            DataRow row = this.Data.Rows[i];
                            if (row["IsSelected"].ToString() == "True")
                            {
                                this.Data.Rows.Remove(row);
                                i--;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(result.Message);
                    }

                }
            }

        }
        #endregion

        #region 完成
        /// <summary>
        /// Marks the active master as finished on the server after confirmation. A returned 2 or 3
        /// shows a message and keeps the state; any other successful value shows a toast and runs
        /// Clear, so scanning starts over with a new master.
        /// </summary>
        public void Complete()
        {
            var request = new
            {
                id = Converter.Convert<int?>(Id)
            };
            // Id is only set when Query accepts a master, so null here means no master has been
            // scanned since the last Clear.
            if (request.id==null)
            {
                MessageBox.Show(Language.Get("Lang.Alert.Select", "Lang.MainWayBill"));
                return;
            }
            try
            {
                if (MessageBox.Show(Language.Get("Lang.Alert.CannotUpdate", "Lang.CompletedOrder"),
                        Language.Get("Lang.Title.Alert"), MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    var json = JsonConvert.SerializeObject(request);
                    var url = "/mainwaybill/finish";
                    var result = DataRequest.Post<int?>(url, json, 300000);
                    if (result.Status == "success")
                    {
                        if (result.Data == 2)
                        {
                            MessageBox.Show(Language.Get("Lang.PleaseCheck"));
                            return;
                        }
                        else if (result.Data == 3)
                        {
                            MessageBox.Show(Language.Get("Lang.Alert.CannotUpdate", "Lang.CompletedOrder"));
                            return;
                        }


                        Toast.Show(Language.Get("Lang.UpdateSuccess"));
                        Clear();
                    }
                    else
                    {
                        MessageBox.Show(Language.Get("Lang.RunFailed") + " " + result.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Language.Get("Lang.DoFailed") + ex.Message);
            }
        }
        #endregion

        #region 清空
        /// <summary>
        /// Resets the session: grid rows, message, master number and Id; the input text is not
        /// cleared.
        /// </summary>
        public void Clear()
        {

            this.Data.Clear();
            this.Message = "";
            this.Id = null;
            this.MwbNum = "";
            // Assigning IsChecked raises its notification, and a binding that reads the getter
            // then sets Visi to "Visible".
            this.IsChecked = true;
        }
        #endregion

        #region 设置页面
        /// <summary>
        /// Opens the settings dialog modally; SettingValue keeps no copy here, so the next read
        /// after it closes goes back to SerializeUtils.
        /// </summary>
        public void Setting()
        {
            OutSettingWindow outSettingWindow = new OutSettingWindow();
            if (outSettingWindow.ShowDialog() == true)
            {
                // The notification is raised only when the dialog is confirmed; cancelling raises
                // nothing.
                this.RaisePropertyChanged("IsElectronicBalanceWeight");
            }
        }
        #endregion

        #region 导出
        /// <summary>
        /// Lists every item of the active master, with its dispatch date, site, service type,
        /// package, waybill, transfer and customs numbers, and opens an export window over that
        /// table.
        /// </summary>
        public void Export()
        {
            if (string.IsNullOrEmpty(this.MwbNum))
            {
                MessageBox.Show(Language.Get("Lang.ChooseMwbNum"));
                return;
            }
            // The master number is placed into the SQL as a quoted literal, with each single quote
            // doubled so that a quote in the number stays inside the literal.
            var sql = string.Format(@"
                                        select m.mwb_num,
                                               m.out_date,
                                               m.out_site,
                                               t.name,
                                               i.package_num,
                                               i.waybill_num,
                                               i.transfer_num,
                                               (SELECT o.customs_num FROM t_order o where o.waybill_num=i.waybill_num) customs_num
                                          from t_main_waybill m
                                          left join t_main_waybill_item i
                                            on m.id = i.mwb_id
                                          left join t_service_type t
                                            on m.service_type_id = t.id
                                         where m.mwb_num = '{0}'", MwbNum.Replace("'", "''"));
            var dt = DataRequest.Query(sql, DataColumnUtils.IsSelectedDefaultFalse);
            if (dt == null)
            {
                MessageBox.Show(Language.Get("Lang.Tips.DataRequired"));
                return;
            }
            // Each column pairs a localised header with an upper-case result column name; the
            // service type NAME is queried but not given an export column.
            var col = new List<ExcelGridTextColumn>();
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.MainWaybill"), "MWB_NUM"));
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.CheckOutDate"), "OUT_DATE"));
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.CheckOutSide"), "OUT_SITE"));
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.BagNumber"), "PACKAGE_NUM"));
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.WaybillNumber"), "WAYBILL_NUM"));
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.TransportNumber"), "TRANSFER_NUM"));
            col.Add(new ExcelGridTextColumn(Language.Get("Lang.CustomsNumber"), "CUSTOMS_NUM"));
            ExportWindow window = new ExportWindow();
            (window.DataContext as ExportViewModel).DataSouce = dt;
            (window.DataContext as ExportViewModel).Columns = col;
            (window.DataContext as ExportViewModel).Name = Language.Get("Lang.CheckOutMainWayBill");
            // Show opens the export window without blocking, so this screen stays usable while it
            // is open.
            window.Show();
        }
        #endregion
    }
}
