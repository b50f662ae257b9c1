/*
 * Wraps the CodeMeter API to find license containers, read the products stored under a firm code,
 * and apply or export remote update files. The static getUsbBoxes and getCmActBoxes enumerate
 * boxes through getBoxes and return one SiCASDongle per box that holds entries for the production
 * firm code, or for the test firm code when full testing is requested. Each instance keeps its own
 * CodeMeter handle, opened in the constructor and released by the finalizer, plus an access record
 * whose BoxInfo backs BoxMask and Serialnumber. FillDongleInformations and CheckDongleFAC read
 * entries of the box in CodeMeterBoxInfo, so that property must be set first. doActivateKey and
 * getFileBuffer pass update and context buffers through handles of their own.
 */
using System;
using System.Collections.Generic;
using CodeMeter;
using System.Text;

namespace VelsaRen
{
    /// <summary>
    /// Kind of container a SiCASDongle was found through; getBoxes maps the enumeration option to
    /// it, and any option other than PIO or CmActs gives Unknown.
    /// </summary>
    public enum LicenseContainerType
    {
        Unknown,
        CmDongle,
        CmAct
    }

    public class SiCASDongle
    {
        /// <summary>
        /// Firm code given at construction and returned by FirmCode; CheckDongleFAC reads entries
        /// under it, and getBoxes sets it to the test firm code for boxes found only under that
        /// one.
        /// </summary>
        private uint EvvovikFirmCode;
        /// <summary>
        /// Working copy that FillDongleInformations fills and then copies into FirmCodeItems;
        /// because FirmCodeItem is a struct, the copy is a new value but shares the same Products
        /// list.
        /// </summary>
        private FirmCodeItem FirmCodeIt;

        private Api CodeMeterApi = new Api();
        /// <summary>
        /// Access record whose BoxInfo holds the mask and serial read and written by BoxMask and
        /// Serialnumber; it is passed to CmAccess whenever the instance handle is opened.
        /// </summary>
        private CmAccess CodeMeterAccess = new CmAccess();
        /// <summary>
        /// Instance handle used for box content and info reads; RefreshBoxInfo reopens it,
        /// getFileBuffer reopens it for dongles, and only the finalizer releases it.
        /// </summary>
        private HCMSysEntry CodeMeterHCMSysEntry = new HCMSysEntry();

        /// <summary>
        /// Writes mask and serial into the access record before opening the local handle, so the
        /// record already carries this box when CmAccess runs.
        /// </summary>
        private SiCASDongle(ushort DongleBoxMask, uint DongleSerial)
        {
            this.BoxMask = DongleBoxMask;
            this.Serialnumber = DongleSerial;
            this.CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess(CmAccessOption.CM_ACCESS_LOCAL, this.CodeMeterAccess);
        }

        /// <summary>
        /// Used by getBoxes; mask, serial and CodeMeterBoxInfo are assigned after this body runs,
        /// through the object initializer there.
        /// </summary>
        private SiCASDongle(LicenseContainerType containerType, uint _evvovikFirmCode)
        {
            this.ContainerType = containerType;
            this.EvvovikFirmCode = _evvovikFirmCode;
            this.CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess(CmAccessOption.CM_ACCESS_LOCAL, this.CodeMeterAccess);
        }

        /// <summary>
        /// Finalizer, so the instance handle is released only when the garbage collector finalizes
        /// the object, at no fixed time.
        /// </summary>
        ~SiCASDongle()
        {
            this.CodeMeterApi.CmRelease(this.CodeMeterHCMSysEntry);
        }

        // Declare the struct.
        public struct ProductItem
        {
            /// <summary>
            /// Filled by FillDongleInformations; any field whose SetPios bit was not set keeps
            /// zero, false, null or DateTime.MinValue.
            /// </summary>
            public int ProductCode { get; set; }
            public int FirmAccessCounter { get; set; }
            public string Text { get; set; }
            public string TextColi { get; set; }
            public bool bColiExist { get; set; }
            public bool bIsColiComponent { get; set; }
            public int LicenseQuantity { get; set; }
            public int UnitCounter { get; set; }
            public DateTime ExpirationTime { get; set; }
            /// <summary>
            /// Holds the earlier of ExpirationTime and UsagePeriodEndTime, worked out in
            /// FillDongleInformations.
            /// </summary>
            public DateTime EarliestExpirationTime { get; set; }
            public DateTime ActivationTime { get; set; }
            public DateTime UsagePeriodStartTime { get; set; }
            public DateTime UsagePeriodEndTime { get; set; }
            public int UsagePeriodLifeTime { get; set; }

            public override string ToString()
            {
                return this.ProductCode.ToString();
            }
        }
        public struct FirmCodeItem
        {
            /// <summary>
            /// Products read under one firm code; Text is the firm item text of the first entry
            /// returned for it.
            /// </summary>
            public int FirmCode { get; set; }
            public string Text { get; set; }
            public List<ProductItem> Products { get; set; }
        }

        /// <summary>
        /// Snapshot of FirmCodeIt assigned at the end of every FillDongleInformations call; it
        /// holds the default value until the first call.
        /// </summary>
        public FirmCodeItem FirmCodeItems { get; set; }

        public override string ToString()
        {
            return this.Serialnumber.ToString();
        }

        public ushort BoxMask
        {
            // Reads the mask stored in the access record's BoxInfo, so setting it changes what the
            // next CmAccess on the instance handle uses.
            get { return this.CodeMeterAccess.BoxInfo.BoxMask; }
            set { this.CodeMeterAccess.BoxInfo.BoxMask = value; }
        }

        public uint Serialnumber
        {
            get { return this.CodeMeterAccess.BoxInfo.SerialNumber; }
            set { this.CodeMeterAccess.BoxInfo.SerialNumber = value; }
        }

        public string CompoundSerial
        {
            // Joins mask and serial with a dash, e.g. mask 3 and serial 1234567 give 3-1234567;
            // both zero give an empty string.
            get { return BuildCompoundSerial(this.BoxMask, this.Serialnumber); }
        }

        public uint FirmCode
        {
            get { return this.EvvovikFirmCode; }
        }

        /// <summary>
        /// Set by CheckDongleFAC and FillDongleInformations: true when any entry they read has a
        /// firm access counter of zero.
        /// </summary>
        public bool IsLocked { get; set; }
        /// <summary>
        /// Box whose entries are read; getBoxes sets it on creation and RefreshBoxInfo replaces it
        /// after a container change.
        /// </summary>
        public CmBoxInfo CodeMeterBoxInfo { get; set; }
        public LicenseContainerType ContainerType { get; set; }
        public bool IsActContainer => this.ContainerType == LicenseContainerType.CmAct;

        public static List<SiCASDongle> getUsbBoxes(bool isAllLicenseTest, uint evvovikFirmCode, uint testFirmCode)
        {
            // Enumerates dongles by PIO; the results are typed CmDongle.
            return getBoxes(CmGetBoxesOption.CM_GET_BOXES_BY_PIO, isAllLicenseTest, evvovikFirmCode, testFirmCode);
        }

        public static List<SiCASDongle> getCmActBoxes(bool isAllLicenseTest, uint evvovikFirmCode, uint testFirmCode)
        {
            // Enumerates CmActLicense containers; the results are typed CmAct.
            return getBoxes(CmGetBoxesOption.CM_GET_BOXES_BY_CMACTS, isAllLicenseTest, evvovikFirmCode, testFirmCode);
        }

        /// <summary>
        ///   獲取授權容器
        /// </summary>
        /// <param name="option">CmGetBoxesOption</param>
        /// <param name="isAllLicenseTest">是否為全授權模式, 是>偵測詳細訊息, 否>偵測單純有無授權存在</param>
        /// <param name="evvovikFirmCode">正式環境的 firmCode</param>
        /// <param name="testFirmCode">測試環境的 firmCode</param>
        private static List<SiCASDongle> getBoxes(CmGetBoxesOption option, bool isAllLicenseTest, uint evvovikFirmCode, uint testFirmCode)
        {
            // The container type is fixed once here and passed to every dongle this call creates.
            LicenseContainerType _containerType = option switch
            {
                CmGetBoxesOption.CM_GET_BOXES_BY_PIO => LicenseContainerType.CmDongle,
                CmGetBoxesOption.CM_GET_BOXES_BY_CMACTS => LicenseContainerType.CmAct,
                _ => LicenseContainerType.Unknown,
            };

            // A separate redirected handle used only for enumeration and box content checks,
            // released before returning.
            Api CodeMeterApi = new Api();
            var CodeMeterAccess = new CmAccess2();
            CodeMeterAccess.Ctrl |= CmAccess.Option.CM_ACCESS_USE_REDIRECTION;
            HCMSysEntry CodeMeterHCMSysEntry = CodeMeterApi.CmAccess2(CmAccessOption.CM_ACCESS_LOCAL, CodeMeterAccess);
            List<SiCASDongle> boxes = new List<SiCASDongle>();

            CmBoxInfo[] BoxInfo = new CmBoxInfo[100];
            BoxInfo = CodeMeterApi.CmGetBoxes(CodeMeterHCMSysEntry, option);

            if (BoxInfo != null && BoxInfo.Length > 0)
            {
                for (int i = 0; i <= BoxInfo.Length - 1; i++)
                {
                    // Entries with serial number zero are skipped.
                    if (BoxInfo[i].SerialNumber != 0)
                    {

                        // The production firm code is tried first; a box with at least one entry
                        // under it yields a dongle carrying that firm code.
                        var _BoxEntry2S = CodeMeterApi.CmGetBoxContents(CodeMeterHCMSysEntry, CmGetBoxContentsOption.CM_GBC_USE_FIRMCODE, evvovikFirmCode, BoxInfo[i]);

                        if (_BoxEntry2S.Length > 0)
                        {
                            SiCASDongle Dongle = new SiCASDongle(_containerType, evvovikFirmCode)
                            {
                                BoxMask = BoxInfo[i].BoxMask,
                                Serialnumber = BoxInfo[i].SerialNumber,
                                CodeMeterBoxInfo = BoxInfo[i]
                            };

                            boxes.Add(Dongle);
                        }
                        else if (isAllLicenseTest)
                        {
                            // Tried only when full testing is on and the box has nothing under the
                            // production firm code; the dongle then carries testFirmCode, so later
                            // reads use it.
                            var _BoxEntry2TestS = CodeMeterApi.CmGetBoxContents(CodeMeterHCMSysEntry, CmGetBoxContentsOption.CM_GBC_USE_FIRMCODE, testFirmCode, BoxInfo[i]);
                            if (_BoxEntry2TestS.Length > 0)
                            {
                                SiCASDongle Dongle = new SiCASDongle(_containerType, testFirmCode)
                                {
                                    BoxMask = BoxInfo[i].BoxMask,
                                    Serialnumber = BoxInfo[i].SerialNumber,
                                    CodeMeterBoxInfo = BoxInfo[i]
                                };
                                boxes.Add(Dongle);
                            }

                        }

                    }
                }
            }

            // Only the enumeration handle is released here; each returned dongle keeps the handle
            // its constructor opened.
            CodeMeterApi.CmRelease(CodeMeterHCMSysEntry);

            return boxes;
        }

        /// <summary>
        /// Resets IsLocked, then sets it when any entry under the stored firm code has a zero firm
        /// access counter; e.g. counters 5, 0 and 3 give true, and a box with no entries leaves it
        /// false.
        /// </summary>
        public void CheckDongleFAC()
        {
            IsLocked = false;
            uint FirmCode = this.EvvovikFirmCode;
            CmBoxEntry2[] BoxEntry2 = this.CodeMeterApi.CmGetBoxContents2(this.CodeMeterHCMSysEntry, CmGetBoxContentsOption.CM_GBC_USE_FIRMCODE, FirmCode, this.CodeMeterBoxInfo);
            if (BoxEntry2.Length > 0)
            {
                for (int j = 0; j < BoxEntry2.Length; j++)
                {
                    // Opens a per-product access with force and no user limit; the handle it
                    // returns is not kept.
                    CmAccess _CodeMeterAccess = new CmAccess();
                    _CodeMeterAccess.Ctrl = CmAccess.Option.CM_ACCESS_FORCE | CmAccess.Option.CM_ACCESS_NOUSERLIMIT;
                    _CodeMeterAccess.FirmCode = FirmCode;
                    _CodeMeterAccess.ProductCode = BoxEntry2[j].ProductCode;
                    _CodeMeterAccess.BoxInfo = this.CodeMeterBoxInfo;
                    this.CodeMeterApi.CmAccess(CmAccessOption.CM_ACCESS_LOCAL, _CodeMeterAccess);

                    ProductItem _productItem = new ProductItem
                    {
                        // 產品項目(子)
                        ProductCode = (int)BoxEntry2[j].ProductCode,
                        FirmAccessCounter = BoxEntry2[j].FirmAccessCounter
                    };
                    if (_productItem.FirmAccessCounter == 0)
                    {
                        IsLocked = true;
                    }
                }
            }
        }

        /// <summary>
        /// True when the box firmware is older than checkVersion; e.g. box 2.3 against 3.0 gives
        /// true, and 3.0 against 3.0 gives false.
        /// </summary>
        public bool CheckDongleFirmwareVersion(Version checkVersion)
        {
            Version DongleFirmwareVersion = new Version();
            DongleFirmwareVersion = this.GetDongleFirmwareVersion();
            return (DongleFirmwareVersion < checkVersion);
        }

        public Version GetDongleFirmwareVersion()
        {
            Version DongleFirmwareVersion = new Version();
            // When CmGetInfo yields null, the default Version 0.0 is returned, which is below any
            // non-zero checkVersion.
            var CodeMeterBoxInfo = (CmBoxInfo)this.CodeMeterApi.CmGetInfo(this.CodeMeterHCMSysEntry, CmGetInfoOption.CM_GET_BOXINFO);
            if (CodeMeterBoxInfo != null)
            {
                DongleFirmwareVersion = new Version((int)CodeMeterBoxInfo.MajorVersion, (int)CodeMeterBoxInfo.MinorVersion);
            }
            return DongleFirmwareVersion;
        }

        /// <summary>
        /// Reads every entry under FirmCode from CodeMeterBoxInfo and turns each readable one into
        /// a ProductItem. Without doRefresh, and with a list already present, items are appended to
        /// the existing list, so repeated calls accumulate them.
        /// </summary>
        public void FillDongleInformations(uint FirmCode, bool doRefresh)
        {
            IsLocked = false;

            // The non-short-circuit | evaluates both sides; either a missing list or a refresh
            // request starts a fresh FirmCodeItem.
            if ((this.FirmCodeIt.Products == null) | doRefresh)
            {
                FirmCodeIt = new FirmCodeItem();
                FirmCodeIt.Products = new List<ProductItem>();
            }

            CmBoxEntry2[] BoxEntry2 = this.CodeMeterApi.CmGetBoxContents2(this.CodeMeterHCMSysEntry, CmGetBoxContentsOption.CM_GBC_USE_FIRMCODE, FirmCode, this.CodeMeterBoxInfo);

            if (BoxEntry2.Length > 0)

            {
                // FirmCode and Text are set only when the box returned entries; otherwise they
                // keep their earlier values, which are defaults after a reset.
                this.FirmCodeIt.FirmCode = (int)FirmCode;
                this.FirmCodeIt.Text = BoxEntry2[0].FirmItemText;
                for (int j = 0; j < BoxEntry2.Length; j++)
                {
                    HCMSysEntry _CodeMeterHCMSysEntry;
                    CmAccess _CodeMeterAccess = new CmAccess();
                    _CodeMeterAccess.Ctrl = CmAccess.Option.CM_ACCESS_FORCE | CmAccess.Option.CM_ACCESS_NOUSERLIMIT;
                    _CodeMeterAccess.FirmCode = FirmCode;
                    _CodeMeterAccess.ProductCode = BoxEntry2[j].ProductCode;
                    _CodeMeterAccess.BoxInfo = this.CodeMeterBoxInfo;

                    // Handle scoped to this product, used below to read its entry data.
                    _CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess(CmAccessOption.CM_ACCESS_LOCAL, _CodeMeterAccess);

                    var _SetPios = BoxEntry2[j].SetPios;
                    // Entries without bit 1 are skipped entirely, so they never reach Products and
                    // never set IsLocked.
                    if ((_SetPios & 1) != 0) // BoxEntry2[j].SetPios is SetPios bitmask. We only want to get the ones we can read out.
                    {
                        var _Data = (CmEntryData[])this.CodeMeterApi.CmGetInfo(_CodeMeterHCMSysEntry, CmGetInfoOption.CM_GET_ENTRYDATA);

                        ProductItem _productItem = new ProductItem();
                        // 產品項目(子)
                        _productItem.ProductCode = (int)BoxEntry2[j].ProductCode;
                        _productItem.TextColi = "";
                        _productItem.bColiExist = false;
                        _productItem.bIsColiComponent = false;
                        // Each SetPios bit gates one field: 16 the unit counter, 2048 the usage
                        // period, 4 the expiration time, 8 the activation time.
                        if ((_SetPios & 16) != 0)
                        {
                            _productItem.UnitCounter = (int)BoxEntry2[j].UnitCounter;
                        }
                        _productItem.FirmAccessCounter = BoxEntry2[j].FirmAccessCounter;
                        if (_productItem.FirmAccessCounter == 0)
                        {
                            IsLocked = true;
                        }
                        if ((_SetPios & 2048) != 0)
                        {
                            // A usage period with zero start seconds leaves UsagePeriodEndTime at
                            // MinValue and UsagePeriodLifeTime at zero.
                            if (BoxEntry2[j].UsagePeriodStartTime.SecondsSince01_01_2000 > 0)
                            {
                                _productItem.UsagePeriodLifeTime = (int)BoxEntry2[j].UsagePeriodLifeTime;
                                DateTime _dateTime7 = new DateTime((int)BoxEntry2[j].UsagePeriodStartTime.Year, (int)BoxEntry2[j].UsagePeriodStartTime.Month, (int)BoxEntry2[j].UsagePeriodStartTime.Day, (int)BoxEntry2[j].UsagePeriodStartTime.Hours, (int)BoxEntry2[j].UsagePeriodStartTime.Minutes, (int)BoxEntry2[j].UsagePeriodStartTime.Seconds);
                                _productItem.UsagePeriodStartTime = _dateTime7;
                                // The end is start plus lifetime in seconds; e.g. a lifetime of
                                // 86400 puts the end one day after the start.
                                _productItem.UsagePeriodEndTime = _productItem.UsagePeriodStartTime.AddSeconds(_productItem.UsagePeriodLifeTime);
                            }
                            else // UsagePeriodStartTime
                            {
                                _productItem.UsagePeriodEndTime = DateTime.MinValue;
                            }
                        }
                        if ((_SetPios & 4) != 0)
                        {
                            DateTime _dateTime8 = new DateTime((int)BoxEntry2[j].ExpirationTime.Year, (int)BoxEntry2[j].ExpirationTime.Month, (int)BoxEntry2[j].ExpirationTime.Day, (int)BoxEntry2[j].ExpirationTime.Hours, (int)BoxEntry2[j].ExpirationTime.Minutes, (int)BoxEntry2[j].ExpirationTime.Seconds);
                            _productItem.ExpirationTime = _dateTime8;
                        }
                        // Starts as ExpirationTime and is replaced by the usage period end when
                        // that end exists and either no expiration was set or the end comes first;
                        // e.g. a period ending in 10 days with expiration in 30 days gives the
                        // period end.
                        _productItem.EarliestExpirationTime = _productItem.ExpirationTime;
                        if (_productItem.UsagePeriodEndTime > DateTime.MinValue)
                        {
                            if ((_productItem.ExpirationTime == DateTime.MinValue) || (_productItem.UsagePeriodEndTime < _productItem.ExpirationTime))
                                _productItem.EarliestExpirationTime = _productItem.UsagePeriodEndTime;
                        }
                        if ((_SetPios & 8) != 0)
                        {
                            DateTime _dateTime9 = new DateTime((int)BoxEntry2[j].ActivationTime.Year, (int)BoxEntry2[j].ActivationTime.Month, (int)BoxEntry2[j].ActivationTime.Day, (int)BoxEntry2[j].ActivationTime.Hours, (int)BoxEntry2[j].ActivationTime.Minutes, (int)BoxEntry2[j].ActivationTime.Seconds);
                            _productItem.ActivationTime = _dateTime9;
                        }
                        if (_Data != null)
                        {
                            // Any SetPios bit at 0x8000 or above sets bColiExist and starts a scan
                            // of the data records of type 0xfa; a record whose text equals
                            // Component marks the item as a component, which keeps it out of
                            // Products.
                            if ((_SetPios & 0xFFFFFFFFFFFF8000UL) != 0)
                            {
                                _productItem.bColiExist = true;
                                for (int i1 = 0; i1 < _Data.Length; i1++)
                                {
                                    if ((_Data[i1].Ctrl >> 16) == 0xfa)
                                    {
                                        // &H FA: CustomerInfo,& H FB: License,& H FC: CmBuild,& H FD: LicenseInfo,& H FE: PublisherInfo
                                        _productItem.TextColi = Encoding.ASCII.GetString(_Data[i1].Data).Substring(0, (int)_Data[i1].DataLen);
                                        if (string.Compare(_productItem.TextColi, "Component") == 0)
                                        {
                                            _productItem.bIsColiComponent = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            for (int i1 = 0; i1 < _Data.Length; i1++)
                            {
                                // The low 32 bits of Ctrl select the record kind: 0x40 records
                                // supply LicenseQuantity, 0x400 records the Unicode product text.
                                long _Part = _Data[i1].Ctrl & 0xffffffff;
                                switch (_Part)
                                {
                                    case 0x40:
                                        if ((_Data[i1].Ctrl >> 16) == 0x80)
                                        {
                                            // A fixed four-byte marker must open the data before
                                            // the quantity is read, and only lengths 6 and 16 are
                                            // accepted.
                                            if ((_Data[i1].Data[0] == 99)
                                                && (_Data[i1].Data[1] == 109)
                                                && (_Data[i1].Data[2] == 110)
                                                && (_Data[i1].Data[3] == 119))
                                            {
                                                if ((_Data[i1].DataLen == 6) | (_Data[i1].DataLen == 16))
                                                {
                                                    // Little-endian count; e.g. bytes 4 and 5 of 0x10
                                                    // and 0x02 give 16 + 2 * 256 = 528, and with length
                                                    // 16 and byte 6 equal to 1 another 65536 is added,
                                                    // giving 66064.
                                                    int _avail = _Data[i1].Data[4] + _Data[i1].Data[5] * 256;
                                                    if (_Data[i1].DataLen == 16)
                                                    {
                                                        _avail += _Data[i1].Data[6] * 256 * 256 + _Data[i1].Data[7] * 256 * 256 * 256;
                                                    }
                                                    _productItem.LicenseQuantity = _avail;
                                                }
                                            }
                                        }
                                        break;
                                    case 0x400:
                                        _productItem.Text = Encoding.Unicode.GetString(_Data[i1].Data).Substring(0, (int)_Data[i1].DataLen);
                                        break;
                                }
                            }
                            // Falls back to the firm item text when no 0x400 record supplied a
                            // product name.
                            if (string.IsNullOrEmpty(_productItem.Text))
                            {
                                _productItem.Text = this.FirmCodeIt.Text;
                            }

                            if (!_productItem.bIsColiComponent)
                            {
                                this.FirmCodeIt.Products.Add(_productItem);
                            }
                        }
                        else
                        {
                            // Without entry data Text is still null here, so the name becomes
                            // ProductCode followed by the code, e.g. 1200 gives ProductCode 1200,
                            // and the quantity comes from the box entry.
                            if (_productItem.Text == null)
                            {
                                _productItem.Text = new StringBuilder("ProductCode").Append(" ").Append(_productItem.ProductCode.ToString()).ToString();
                                _productItem.LicenseQuantity = (int)BoxEntry2[j].LicenseQuantity;
                            }

                            // bIsColiComponent is still false on this path, so every such item is
                            // added.
                            if (!_productItem.bIsColiComponent)
                            {
                                this.FirmCodeIt.Products.Add(_productItem);
                            }
                        }
                    }
                }
            }

            // Copies the struct; FirmCodeItems and FirmCodeIt then share one Products list.
            FirmCodeItems = FirmCodeIt;
        }

        /// <summary>
        /// Applies a remote update buffer to whatever secure keys accept it, through a new
        /// redirected handle; returns false when that handle comes back null.
        /// </summary>
        public bool doActivateKey(string RemoteUpdateFileBuffer)
        {
            var _ret = false;
            HCMSysEntry _CodeMeterHCMSysEntry;

            CmAccess2 CodeMeterAccess = new CmAccess2();
            CodeMeterAccess.Ctrl = CmAccess.Option.CM_ACCESS_USE_REDIRECTION;
            _CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess2(CmAccessOption.CM_ACCESS_LOCAL, CodeMeterAccess);

            if (_CodeMeterHCMSysEntry != null)
            {
                CmVersion ver;
                ver = (CmVersion)this.CodeMeterApi.CmGetInfo(_CodeMeterHCMSysEntry, CmGetInfoOption.CM_GET_VERSION);
                // Requires a reported version of 4.40 or later, e.g. 4.40 and 5.0 pass while 4.39
                // does not; older versions take the else branch, which only hands the buffer over
                // with CmSetRemoteUpdateBuffer.
                if ((ver.Version > 4) || ((ver.Version == 4) && (ver.SubVersion >= 40)))
                {
                    // Up to three attempts with the same buffer; _cmFasS holds the result of the
                    // last attempt made.
                    _ret = this.CodeMeterApi.CmExecuteRemoteUpdate(
                        _CodeMeterHCMSysEntry,
                        CmExecuteRemoteUpdateOption.CM_EXECUTE_REMOTEUPDATE_ANYSECUREKEYS,
                        RemoteUpdateFileBuffer,
                        null,
                        out var _cmFasS);

                    if (!_ret)
                    {
                        var _lastErrorCode = this.CodeMeterApi.CmGetLastErrorCode();

                        _ret = this.CodeMeterApi.CmExecuteRemoteUpdate(
                            _CodeMeterHCMSysEntry,
                            CmExecuteRemoteUpdateOption.CM_EXECUTE_REMOTEUPDATE_ANYSECUREKEYS,
                            RemoteUpdateFileBuffer,
                            null,
                            out _cmFasS);

                        if (!_ret)
                        {
                            _lastErrorCode = this.CodeMeterApi.CmGetLastErrorCode();
                            _ret = this.CodeMeterApi.CmExecuteRemoteUpdate(
                                _CodeMeterHCMSysEntry,
                                CmExecuteRemoteUpdateOption.CM_EXECUTE_REMOTEUPDATE_ANYSECUREKEYS,
                                RemoteUpdateFileBuffer,
                                null,
                                out _cmFasS);
                        }
                    }

                    // The & operator evaluates all three operands, and && then guards Length and
                    // the index, so _cmFasS[0] is read only when the array is non-null and
                    // non-empty. A CmAct update can report another mask and serial, and the object
                    // is then re-targeted to that box.
                    if (this.ContainerType == LicenseContainerType.CmAct
                        & _ret
                        & _cmFasS != null
                        && _cmFasS.Length > 0
                        && (this.BoxMask != _cmFasS[0].Mask
                        || this.Serialnumber != _cmFasS[0].Serial)
                    )
                    {
                        RefreshBoxInfo(_cmFasS[0].Mask, _cmFasS[0].Serial);
                    }
                }
                else
                {
                    _CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess2(CmAccessOption.CM_ACCESS_LOCAL, CodeMeterAccess);
                    _ret = this.CodeMeterApi.CmSetRemoteUpdateBuffer(_CodeMeterHCMSysEntry, RemoteUpdateFileBuffer);
                }
            }

            return _ret;
        }

        /// <summary>
        /// Adopts the new mask and serial, searches boxes of the same container kind for a match to
        /// replace CodeMeterBoxInfo, and reopens the instance handle with the updated access
        /// record. If no box matches, CodeMeterBoxInfo keeps the old box.
        /// </summary>
        private void RefreshBoxInfo(ushort boxMask, uint serialnumber)
        {
            this.BoxMask = boxMask;
            this.Serialnumber = serialnumber;

            Api CodeMeterApi = new Api();
            var CodeMeterAccess = new CmAccess2();
            CodeMeterAccess.Ctrl |= CmAccess.Option.CM_ACCESS_USE_REDIRECTION;
            var CodeMeterHCMSysEntry = CodeMeterApi.CmAccess2(CmAccessOption.CM_ACCESS_LOCAL, CodeMeterAccess);
            CmBoxInfo[] BoxInfo = new CmBoxInfo[100];
            BoxInfo = CodeMeterApi.CmGetBoxes(CodeMeterHCMSysEntry, this.IsActContainer ? CmGetBoxesOption.CM_GET_BOXES_BY_CMACTS : CmGetBoxesOption.CM_GET_BOXES_BY_PIO);

            if (BoxInfo != null && BoxInfo.Length > 0)
            {
                foreach (var _box in BoxInfo)
                {
                    if (_box.SerialNumber == this.Serialnumber
                        && _box.BoxMask == this.BoxMask)
                    {
                        this.CodeMeterBoxInfo = _box;
                        break;
                    }
                }
            }

            CodeMeterApi.CmRelease(CodeMeterHCMSysEntry);

            this.CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess(CmAccessOption.CM_ACCESS_LOCAL, this.CodeMeterAccess);
        }

        /// <summary>
        /// Returns the remote context for the given firm codes: Base64 text through a dedicated
        /// handle for CmAct containers, binary data through the reopened instance handle for
        /// dongles. Unless CmGetRemoteContextBuffer assigns it, the result stays an empty string.
        /// </summary>
        public string getFileBuffer(uint[] FirmCodes)
        {
            string _buffer = string.Empty;

            if (this.ContainerType == LicenseContainerType.CmAct)
            {
                Api CodeMeterApi = new Api();
                var CodeMeterAccess = new CmAccess2();
                // The dedicated handle is opened against this object's mask and serial, with force
                // and no user limit.
                CodeMeterAccess.BoxMask = this.BoxMask;
                CodeMeterAccess.SerialNumber = this.Serialnumber;
                CodeMeterAccess.Ctrl |= CmAccess.Option.CM_ACCESS_FORCE;
                CodeMeterAccess.Ctrl |= CmAccess.Option.CM_ACCESS_NOUSERLIMIT;
                HCMSysEntry _CodeMeterHCMSysEntry = null;
                _CodeMeterHCMSysEntry = CodeMeterApi.CmAccess2(CmAccessOption.CM_ACCESS_LOCAL, CodeMeterAccess);
                this.CodeMeterApi.CmGetRemoteContextBuffer(_CodeMeterHCMSysEntry, CmGetContextFileOption.PLAIN_BASE64, FirmCodes, out _buffer);
                // Releases the dedicated handle only if one was opened.
                if (_CodeMeterHCMSysEntry != null)
                {
                    CodeMeterApi.CmRelease(_CodeMeterHCMSysEntry);
                }
            }
            else
            {
                this.CodeMeterHCMSysEntry = this.CodeMeterApi.CmAccess(CmAccessOption.CM_ACCESS_LOCAL, this.CodeMeterAccess);
                this.CodeMeterApi.CmGetRemoteContextBuffer(this.CodeMeterHCMSysEntry, CmGetContextFileOption.PLAIN_BINARY, FirmCodes, out _buffer);
            }
            this.CodeMeterApi.CmGetLastErrorCode2();
            this.CodeMeterApi.CmGetLastErrorText();

            return _buffer;
        }

        private static string BuildCompoundSerial(UInt16 boxMask, UInt32 serialnumber)
        {
            // Either part being non-zero is enough for a compound serial; e.g. mask 0 and serial
            // 42 give 0-42.
            if ((boxMask != 0) || (serialnumber != 0))
            {
                return string.Format("{0}-{1}", boxMask, serialnumber);
            }
            return "";
        }

        public static bool CreateContainer(string lifBuffer)
        {
            // Convert.FromBase64String throws on malformed or null input before any handle is
            // opened; otherwise the decoded bytes run as a remote update on any secure keys, and
            // the update result is returned after the handle is released.
            var _cmFasBytes = Convert.FromBase64String(lifBuffer);
            Api CodeMeterApi = new Api();
            CmAccess2 CodeMeterAccess = new CmAccess2();
            CodeMeterAccess.Ctrl = CmAccess.Option.CM_ACCESS_USE_REDIRECTION;
            HCMSysEntry _CodeMeterHCMSysEntry = CodeMeterApi.CmAccess2(CmAccessOption.CM_ACCESS_LOCAL, CodeMeterAccess);
            bool _cmReturn = CodeMeterApi.CmExecuteRemoteUpdate(_CodeMeterHCMSysEntry,
                                                                CmExecuteRemoteUpdateOption.CM_EXECUTE_REMOTEUPDATE_ANYSECUREKEYS,
                                                                _cmFasBytes,
                                                                null,
                                                                out var _cmFasS
                                                            );
            CodeMeterApi.CmGetLastErrorCode2();
            CodeMeterApi.CmGetLastErrorText();
            CodeMeterApi.CmRelease(_CodeMeterHCMSysEntry);

            return _cmReturn;
        }
    }
}
