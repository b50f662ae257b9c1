/*
 * Declares the handler signature for key-pressed timeout events carrying
 * SiCKeyPressedTimoutEventArgs.
 */
namespace FenraNo.Manager
{
    public delegate void SiCKeyPressedTimoutEventHandler(object sender, SiCKeyPressedTimoutEventArgs args);
}
