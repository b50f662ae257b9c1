namespace VelleVan.Consts
{
    public enum SiEActivityType
    {
        eACT_Ignore = 0x00,            //! no activity
        eACT_KeyStroke = 0x01,         //! keystroke
        eACT_MouseMove = 0x02,         //! mouse move
        eACT_MouseClick = 0x03,        //! mouse clcik
        eACT_WaitCursor = 0x04         //! wait cursor active
    };
}
