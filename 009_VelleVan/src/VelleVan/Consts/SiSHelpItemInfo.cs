    /*
     * Serializable help entry holding an identifier, an image GUID, a title, and long and short
     * texts.
     */
    using System;

    namespace VelleVan.Consts
    {
      [Serializable]
      public class SiSHelpItemInfo : SiSItemInfoBase
      {
        public string m_sHelpInfoID;
        public string m_sImageGUID;
        public string m_sTitle;
        public string m_sLongText;
        public string m_sShortText;
      }
    }
