/*
 * Bindable record holding an express entry's values as nullable ints, strings and dates behind
 * plain properties. Each setter writes its private field and then calls RaisePropertyChanged with
 * the property's own name, so WPF bindings to that property refresh. No property computes,
 * validates or converts anything: the class only stores what callers assign and announces the
 * change.
 */
using Common;
using System;

namespace TMS.Transport.Models
{
    public class ExpressModel : Selectable
    {
        #region 字段
        /// <summary>
        /// Every field is nullable, so an unset value reads as null rather than 0 or the minimum
        /// date.
        /// </summary>
        int? _id;
        string _code;
        string _name;
        int? _serviceTypeId;
        /// <summary>
        /// _trackingNetwork sits among the early fields, but its property, TrackingNetwork, is the
        /// last one in the class.
        /// </summary>
        string _trackingNetwork;
        int? _sortingId;
        int? _priceListId;
        int? _multiplePieces;
        int? _volumetricMethod;
        int? _volumetricWeight;
        string _supportSite;
        int? _published;
        int? _printPick;
        int? _position;
        int? _status;
        string _memo;
        string _createUser;
        DateTime? _createDate;
        string _modifyUser;
        DateTime? _modifyDate;
        #endregion

        #region 属性
        /// <summary>
        /// Id
        /// </summary>
        public int? Id
        {
            get { return _id; }
            set
            {
                // The notification is raised even when the new value equals the old one, so every
                // assignment refreshes the bindings.
                _id = value;
                // The string must match the property name exactly. If the property is renamed
                // without updating it, bindings stop seeing changes.
                this.RaisePropertyChanged("Id");
            }
        }
        /// <summary>
        /// Code
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                _code = value;
                this.RaisePropertyChanged("Code");
            }
        }
        /// <summary>
        /// Name
        /// </summary>

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.RaisePropertyChanged("Name");
            }
        }
        /// <summary>
        /// ServiceTypeId
        /// </summary>
        public int? ServiceTypeId
        {
            get { return _serviceTypeId; }
            set
            {
                // ServiceTypeId, SortingId and PriceListId are plain nullable ints. Nothing here
                // checks what they refer to.
                _serviceTypeId = value;
                this.RaisePropertyChanged("ServiceTypeId");
            }
        }
        public int? SortingId
        {
            get { return _sortingId; }
            set
            {
                _sortingId = value;
                this.RaisePropertyChanged("SortingId");
            }
        }
        /// <summary>
        /// PriceListId
        /// </summary>
        public int? PriceListId
        {
            get { return _priceListId; }
            set
            {
                _priceListId = value;
                this.RaisePropertyChanged("PriceListId");
            }
        }
        /// <summary>
        /// MultiplePieces
        /// </summary>
        public int? MultiplePieces
        {
            get { return _multiplePieces; }
            set
            {
                _multiplePieces = value;
                this.RaisePropertyChanged("MultiplePieces");
            }
        }
        /// <summary>
        /// VolumetricMethod
        /// </summary>
        public int? VolumetricMethod
        {
            get { return _volumetricMethod; }
            set
            {
                _volumetricMethod = value;
                this.RaisePropertyChanged("VolumetricMethod");
            }
        }
        /// <summary>
        /// VolumetricWeight
        /// </summary>
        public int? VolumetricWeight
        {
            get { return _volumetricWeight; }
            set
            {
                // VolumetricWeight is an int?, so it holds whole numbers only.
                _volumetricWeight = value;
                this.RaisePropertyChanged("VolumetricWeight");
            }
        }
        /// <summary>
        /// SupportSite
        /// </summary>
        public string SupportSite
        {
            get { return _supportSite; }
            set
            {
                _supportSite = value;
                this.RaisePropertyChanged("SupportSite");
            }
        }
        /// <summary>
        /// Published
        /// </summary>
        public int? Published
        {
            get { return _published; }
            set
            {
                // Published is an int?, not a bool, so any integer assigned is kept as it is.
                _published = value;
                this.RaisePropertyChanged("Published");
            }
        }
        public int? PrintPick
        {
            get { return _printPick; }
            set
            {
                _printPick = value;
                this.RaisePropertyChanged("PrintPick");
            }
        }
        /// <summary>
        /// Position
        /// </summary>
        public int? Position
        {
            get { return _position; }
            set
            {
                _position = value;
                this.RaisePropertyChanged("Position");
            }
        }
        /// <summary>
        /// Status
        /// </summary>
        public int? Status
        {
            get { return _status; }
            set
            {
                // Status is a raw int?. This class gives its values no meaning and accepts any of
                // them.
                _status = value;
                this.RaisePropertyChanged("Status");
            }
        }
        /// <summary>
        /// Memo
        /// </summary>
        public string Memo
        {
            get { return _memo; }
            set
            {
                _memo = value;
                this.RaisePropertyChanged("Memo");
            }
        }
        /// <summary>
        /// CreateUser
        /// </summary>
        public string CreateUser
        {
            get { return _createUser; }
            set
            {
                // The user and date audit fields change only when a caller assigns them. The class
                // never stamps them itself.
                _createUser = value;
                this.RaisePropertyChanged("CreateUser");
            }
        }
        /// <summary>
        /// CreateDate
        /// </summary>
        public DateTime? CreateDate
        {
            get { return _createDate; }
            set
            {
                _createDate = value;
                this.RaisePropertyChanged("CreateDate");
            }
        }
        /// <summary>
        /// ModifyUser
        /// </summary>
        public string ModifyUser
        {
            get { return _modifyUser; }
            set
            {
                _modifyUser = value;
                this.RaisePropertyChanged("ModifyUser");
            }
        }
        /// <summary>
        /// ModifyDate
        /// </summary>
        public DateTime? ModifyDate
        {
            get { return _modifyDate; }
            set
            {
                _modifyDate = value;
                this.RaisePropertyChanged("ModifyDate");
            }
        }
        public string TrackingNetwork
        {
            get { return _trackingNetwork; }
            set
            {
                _trackingNetwork = value;
                this.RaisePropertyChanged("TrackingNetwork");
            }
        }
        #endregion
    }
}
