namespace VelleVan.Consts
{
    public enum SiEAddonIconType
    {
        eAIT_Ignore = 0,
        eAIT_None,             //<<! add-on icon not visible
        eAIT_Ok,               //<<! add-on icon ok
        eAIT_Warning,          //<<! add-on icon warning
        eAIT_Error,            //<<! add-on icon error
        eAIT_Information,      //<<! add-on icon information
        eAIT_Question,         //<<! add-on icon question
        eAIT_Count,            //<<! add-on icon count 
        eAIT_CountFlat,        //<<! add-on icon count flat
        eAIT_Progress,         //<<! add-on icon progress
        eAIT_Downloading,       //<<! add-on icon downloading
        eAIT_Working,           //<<! add-on icon working
        eAIT_Edit
    };
}
