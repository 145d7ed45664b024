/*
 * Backs a settings dialog for outbound bag-number rules. Load builds a seven-column table and
 * fills it with the stored rules whose BagType is "Out". The grid edits that table through AddLine
 * and DeleteLine. Add turns each row's letter and digit lengths into an anchored regex plus a
 * localized description, replaces the stored "Out" rules with them, saves the settings and closes
 * the dialog. Load must run first, because it creates the columns the other commands index by name
 * and sets site, which Add uses to tag and replace rules.
 */
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace TMS.Transport.ViewModels
{
    public class OutSettingViewModel : NotificationObject
    {
        #region 变量        
        System.Data.DataRowView _row;
        System.Data.DataTable _data;
        string _description;
        string _name;
        string _alphabetlength;
        string _digitLength;
        string _visiIn = "Visible";
        public bool _isselected;
        /// <summary>
        /// Stays empty until Load sets it to "Out". Add both filters and tags stored rules with
        /// this value.
        /// </summary>
        string site = "";
        string _bagNumber;
        string _bagRule;
        bool _isChecked;
        #endregion

        #region 绑定命令 
        public DelegateCommand DeleteLineCommand { private set; get; }
        public DelegateCommand AddLineCommand { private set; get; }
        public DelegateCommand<Window> SaveCommand { private set; get; }
        public DelegateCommand<Window> CloseCommand { private set; get; }
        public DelegateCommand LoadCommand { private set; get; }
        #endregion

        #region 属性
        public System.Data.DataRowView Row
        {
            get { return _row; }
            set
            {
                _row = value;
                // A null selection leaves Description holding the previous row's text.
                if (_row != null)
                {
                    Description = Common.Utils.Converter.Convert<string>(_row["Description"]);
                }
                RaisePropertyChanged("Row");
                RaisePropertyChanged("Editable");
            }
        }
        public System.Data.DataTable Data
        {
            get { return _data; }
            set
            {
                _data = value;
                RaisePropertyChanged("Data");
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                RaisePropertyChanged("Description");
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                RaisePropertyChanged("Name");
            }
        }
        public string AlphabetLength
        {
            get
            {
                return _alphabetlength;
            }
            set
            {
                _alphabetlength = value;
                RaisePropertyChanged("AlphabetLength");
            }
        }
        public string DigitLength
        {
            get
            {
                return _digitLength;
            }
            set
            {
                _digitLength = value;
                RaisePropertyChanged("DigitLength");
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isselected;
            }
            set
            {
                _isselected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// 隐藏读出声音
        /// </summary>
        public string VisiIn
        {
            get
            {
                return _visiIn;
            }
            set
            {
                _visiIn = value;
                RaisePropertyChanged("VisiIn");
            }
        }

        /// <summary>
        /// 出港的批次号验证
        /// </summary>
        public string BagNumber
        {
            get
            {
                return _bagNumber;
            }
            set
            {
                _bagNumber = value;
                RaisePropertyChanged("BagNumber");
            }
        }
        /// <summary>
        /// 出港的包号规则验证
        /// </summary>
        public string BagRule
        {
            get
            {
                return _bagRule;
            }
            set
            {
                _bagRule = value;
                RaisePropertyChanged("BagRule");
            }
        }

        /// <summary>
        /// 是否读出声音
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }

        #endregion

        #region 命令方法
        /// <summary>
        /// Data starts with no columns. AddLine called before Load throws on the missing IsSelected
        /// column, and DeleteLine finds no rows.
        /// </summary>
        public OutSettingViewModel()
        {
            LoadCommand = new DelegateCommand(Load);
            SaveCommand = new DelegateCommand<Window>(Add);
            CloseCommand = new DelegateCommand<Window>(CloseWindow);
            AddLineCommand = new DelegateCommand(AddLine);
            DeleteLineCommand = new DelegateCommand(DeleteLine);
            Data = new System.Data.DataTable();
        }
        public void DeleteLine()
        {
            // Rows are gathered first and removed afterwards, because removing from Data.Rows
            // inside its foreach would break the enumeration.
            var deleteList = new List<System.Data.DataRow>();
            foreach (System.Data.DataRow dr in Data.Rows)
            {
                if (Convert.ToBoolean(dr["IsSelected"]) == true)
                {
                    deleteList.Add(dr);
                }
            }
            foreach (var dr in deleteList)
            {
                Data.Rows.Remove(dr);
            }
        }
        public void AddLine()
        {
            var dr = Data.NewRow();
            // IsSelected is set explicitly so that DeleteLine's Convert.ToBoolean never meets
            // DBNull in a new row, where it would throw.
            dr["IsSelected"] = false;

            Data.Rows.Add(dr);
            // ToTable copies the rows into a new table. Assigning that table through the setter
            // raises the Data notification, so the grid rebinds and shows the new row. Any sort or
            // filter on the default view is baked into the copy.
            Data = Data.DefaultView.ToTable();
        }
        public void Load()
        {
            try
            {
                // Rebuilding discards any unsaved edits in the grid. Column order matters, because
                // stored rows are copied back by ItemArray position and Add builds its rows on
                // this same layout.
                Data = new System.Data.DataTable();

                Data.Columns.Add("IsSelected", typeof(bool));
                Data.Columns.Add("Name", typeof(string));
                Data.Columns.Add("AlphabetLength", typeof(string));
                Data.Columns.Add("DigitLength", typeof(string));
                Data.Columns.Add("BagType", typeof(string));
                Data.Columns.Add("BagRule", typeof(string));
                Data.Columns.Add("Description", typeof(string));

                var setModel = Common.Utils.SerializeUtils.Get<Transport.Include.OrderInputPreSettingModel>();
                IsChecked = setModel.IsReadOutVoice;
                site = "Out";

                if (setModel.BagNumData == null)
                {
                    BagNumber = "";
                }
                if (setModel.BagRuleData == null)
                {
                    BagRule = "";
                }
                else
                {
                    try
                    {
                        // Only rows tagged "Out" are shown, and rules of other BagTypes stay in
                        // storage. A missing BagType column, or a stored row with more values than
                        // these seven columns, throws; the catch then drops the rule table from
                        // the loaded settings object.
                        var _dt = setModel.BagRuleData.AsEnumerable().Where(i => i["BagType"].ToString() == site).ToList();
                        if (_dt.Count > 0)
                        {
                            foreach (var dr in _dt)
                            {
                                Data.Rows.Add(dr.ItemArray);
                            }
                        }

                    }
                    catch
                    {
                        setModel.BagRuleData = null;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 设置到本地
        /// </summary>
        /// <param name="win"></param>
        public void Add(Window win)
        {
            try
            {
                var setModel = Common.Utils.SerializeUtils.Get<Transport.Include.OrderInputPreSettingModel>();
                // With a fresh empty table, the removal step is skipped, and the first new row
                // replaces the table with Data's schema.
                if (setModel.BagRuleData == null)
                {
                    setModel.BagRuleData = new System.Data.DataTable();
                }

                if (setModel.BagRuleData.Rows.Count > 0)
                {
                    // Select returns an array, so rows can be removed while looping over it. Every
                    // stored "Out" rule goes and the edited rows replace them, while rules of
                    // other types remain.
                    foreach (var dr in setModel.BagRuleData.Select(string.Format("BagType='{0}'", site)))
                    {
                        setModel.BagRuleData.Rows.Remove(dr);
                    }
                }


                var _dt = new System.Data.DataTable();
                for (int i = 0; i < Data.Rows.Count; i++)
                {
                    // NewRow gives a row with Data's columns, but the row is never added to Data.
                    // It only serves as a scratch row whose values are copied into the stored
                    // table.
                    var dr = Data.NewRow();

                    dr["IsSelected"] = false;
                    dr["Name"] = Data.Rows[i]["Name"].ToString();
                    dr["AlphabetLength"] = Data.Rows[i]["AlphabetLength"].ToString();
                    dr["DigitLength"] = Data.Rows[i]["DigitLength"].ToString();
                    dr["BagType"] = site;
                    var _letterString = "";
                    var _numString = "";

                    if (dr["AlphabetLength"].ToString().Length > 0)
                    {
                        // A comma-separated length becomes a regex range: "2,3" gives [A-Z]{2,3},
                        // two or three capital letters. BagRule starts as DBNull, which
                        // concatenates as an empty string, so the first += yields just this
                        // fragment.
                        dr["BagRule"] += "[A-Z]{" + dr["AlphabetLength"].ToString() + "}";
                        string _TransLateString = null;
                        if (dr["AlphabetLength"].ToString().IndexOf(",") >= 0)
                        {
                            // For the description, the comma is replaced with the localized "to"
                            // text, so "2,3" reads as a range.
                            _TransLateString = dr["AlphabetLength"].ToString().Replace(",", Include.Language.Get("Lang.Title.To"));
                        }
                        else
                        {
                            _TransLateString = dr["AlphabetLength"].ToString();
                        }

                        dr["Description"] += String.Format(Include.Language.Get("Lang.Alert.Letterlength"), dr["AlphabetLength"].ToString(), _TransLateString) + "\r\n";
                        _letterString += String.Format(Include.Language.Get("Lang.Alert.Letter"), _TransLateString);
                    }
                    if (dr["DigitLength"].ToString().Length > 0)
                    {
                        // Digits follow letters. AlphabetLength 2 and DigitLength 8 end up, after
                        // anchoring, as ^[A-Z]{2}\d{8}$, meaning two letters then eight digits.
                        dr["BagRule"] += @"\d{" + dr["DigitLength"].ToString() + "}";

                        string _TransLateString = null;
                        if (dr["DigitLength"].ToString().IndexOf(",") >= 0)
                        {
                            _TransLateString = dr["DigitLength"].ToString().Replace(",", Include.Language.Get("Lang.Title.To"));
                        }
                        else
                        {
                            _TransLateString = dr["DigitLength"].ToString();
                        }

                        dr["Description"] += String.Format(Include.Language.Get("Lang.Alert.DigitalLength"), dr["DigitLength"].ToString(), _TransLateString) + "\r\n";
                        _numString += String.Format(Include.Language.Get("Lang.Alert.Digital"), _TransLateString);
                    }

                    // The anchors force the whole number to match. With both lengths empty the
                    // rule is ^$, which only an empty string matches.
                    dr["BagRule"] = "^" + dr["BagRule"].ToString() + "$";
                    dr["Description"] += string.Format(Include.Language.Get("Lang.Alert.Space"), dr["Name"].ToString(), _letterString, _numString);
                    // While the stored table has no rows, it is replaced with a column-only clone
                    // of Data, so the ItemArray added next lines up with the same seven columns.
                    if (setModel.BagRuleData.Rows.Count == 0)
                    { setModel.BagRuleData = Data.Clone(); }

                    setModel.BagRuleData.Rows.Add(dr.ItemArray);
                }
                if (_dt.Rows.Count > 0 && setModel.BagRuleData.Rows.Count == 0)
                {
                    setModel.BagRuleData = _dt;
                }
                // While the voice option is hidden, IsReadOutVoice is saved unchanged instead of
                // taking the checkbox value.
                if (VisiIn != "Collapsed")
                {
                    setModel.IsReadOutVoice = IsChecked;
                }
                Common.Utils.SerializeUtils.Save<Transport.Include.OrderInputPreSettingModel>();
                Common.Utils.Toast.Show(Include.Language.Get("Lang.SaveSuccess"));
                // Setting DialogResult closes a window shown with ShowDialog. On a window that was
                // not shown modally WPF throws, and the catch shows the message.
                win.DialogResult = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);

            }

        }

        public void CloseWindow(Window win)
        {
            win.Close();
        }
        #endregion
    }

}
