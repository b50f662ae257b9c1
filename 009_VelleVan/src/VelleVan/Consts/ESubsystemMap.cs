namespace VelleVan.Consts
{
    public enum ESubsystemMap
    {
        eSSM_Undefined = -1,
        /// <summary>
        /// administration widget table
        /// </summary>
        
        eSSM_Administration   = 0,                /*! administration widget table     */
        /// <summary>
        /// scane application widget table
        /// </summary>
        eSSM_Acquisition,                          /*! scane application widget table     */
        /// <summary>
        /// margin widget table
        /// </summary>
        eSSM_Margin,                               /*! margin widget table     */
        /// <summary>
        /// restoration widget table
        /// </summary>
        eSSM_Restoration,                          /*! restoration widget table     */
        /// <summary>
        /// milling table
        /// </summary>
        eSSM_Mill,                                 /*! milling table     */
        /// <summary>
        /// portal table
        /// </summary>
        eSSM_Portal,                               /*! portal table     */
        /// <summary>
        /// CAD_Superwizard collect table
        /// </summary>
        eSSM_StackCollect,                         /*! CAD_Superwizard collect table     */
        /// <summary>
        /// CAD_Superwizard design table
        /// </summary>
        eSSM_StackDesign,                          /*! CAD_Superwizard design table     */
        /// <summary>
        /// CAD_Superwizard mill table
        /// </summary>
        eSSM_StackMill,                            /*! CAD_Superwizard mill table     */
        /// <summary>
        /// configuration tabel
        /// </summary>
        eSSM_Configuration,                        /*! configuration tabel     */
        /// <summary>      
        /// about case menu entry     
        /// </summary>
        eSSM_AboutCase,                            /*! about case menu entry     */
        /// <summary>
        /// close case menu entry
        /// </summary>
        eSSM_CloseCase,                            /*! close case menu entry     */
        /// <summary>
        /// recente file list tool pop up menu
        /// </summary>
        eSSM_RecentFileList,                       /*! recente file list tool pop up menu     */
        /// <summary>
        /// export widget table
        /// </summary>
        eSSM_Export,                               /*! export widget table     */
        /// <summary>
        /// simulation widget table
        /// </summary>
        eSSM_Simulation,                           /*! simulation widget table     */
        /// <summary>
        /// model analysis widget table
        /// </summary>
        eSSM_ModelAnalysis                         /*! model analysis widget table     */
    };    
}
