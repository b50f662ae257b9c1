using System;


namespace VelleVan.Consts
{
    /// <summary>
    /// Data container class containing basic ActionTile information.
    /// </summary>
    [Serializable]
    public class IxnoRexItemInfoBase
    {
        #region MEMBERS

        /// <summary>
        /// Message action
        /// </summary>
        public SiEMessageAction eMsgAction;

        /// <summary>
        /// Determines whether the element is visible
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool? isVisible;

        /// <summary>
        /// Determines whether the element is selectable
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        public bool? isEnabled;
        
        /// <summary>
        /// Determines whether the element is selected
        /// </summary>
        public bool? isSelected;
        
        /// <summary>
        /// The client id to be able to differentiate the various actions
        /// </summary>
        public string sPortalClientId;
        
        #endregion
        
        #region CONSTRUCTORS
        public IxnoRexItemInfoBase()
        {
        }

        /// <summary>
        /// Create a PortalItemInfoBase setting default data if initWithDefaults is set.
        /// </summary>
        /// <param name="initWithDefaults"></param>
        public IxnoRexItemInfoBase(bool initWithDefaults)
        {
            if (initWithDefaults)
            {
                eMsgAction = SiEMessageAction.eMA_Create;
                isEnabled = true;
                isSelected = false;
                isVisible = true;
                sPortalClientId = "##ignore##";
            }
        }
        #endregion

        /// <summary>
        /// This method overrides the standard Object.ToString() method. This implementation concatenates 
        /// the relevant information.
        /// </summary>
        /// <returns>a string containing the relevant information. This is used in debugging and error reporting.</returns>
        public override string ToString()
        {
            return String.Format("{0}, Enabled={1}, Selected={2}, Visible={3}, PortalClientId={4}",
                eMsgAction, isEnabled, isSelected, isVisible, sPortalClientId);
        }
    }
}
