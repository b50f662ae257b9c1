using System;
using System.Runtime.CompilerServices;

namespace FenraNo.Diagnostics
{
    /// <summary>
    /// Stellt Informationen für Debug-Eigenschaften zur Verfügung
    /// </summary>
    public class SiCCallSiteInfo
    {
        /// <summary>
        /// Hält den Memberanamen der Funktion in welcher ein Call getätigt wurde, der diese Klasse instanziert hat.
        /// </summary>
        private String _callerMemberName;

        /// <summary>
        /// Ruft den Memberanamen der Funktion ab, in welcher ein Call getätigt wurde, der diese Klasse instanziert hat.
        /// </summary>
        public String CallerMemberName { get { return _callerMemberName; } }

        /// <summary>
        /// Hält den Filenanamen des Codes in dem ein Call getätigt wurde, der diese Klasse instanziert hat.
        /// </summary>
        private String _callerFilePath;

        /// <summary>
        /// Ruft den Filenanamen des Codes in dem ein Call getätigt wurde, der diese Klasse instanziert hat.
        /// </summary>
        public String CallerFilePath { get { return _callerFilePath; } }

        /// <summary>
        /// Hält die Zeile des Codes in dem ein Call getätigt wurde, der diese Klasse instanziert hat.
        /// </summary>
        private Int32 _callerLineNumber;

        /// <summary>
        /// Ruft die Zeile des Codes in dem ein Call getätigt wurde, der diese Klasse instanziert hat.
        /// </summary>
        public Int32 CallerLineNumber { get { return _callerLineNumber; } }

        /// <summary>
        /// Initialisiert eine neue Instanz von <see cref="SiCCallSiteInfo"/>.
        /// </summary>
        /// <param name="callerMember">Name der Memberfunktion in welcher der Aufruf erfolgt ist.</param>
        /// <param name="callerFile">Datei in welcher der Aufruf erfolgt ist.</param>
        /// <param name="callerLine">Zeile, in welcher der Aufruf erfolgt ist.</param>
        public SiCCallSiteInfo([CallerMemberName] String callerMember = null, [CallerFilePath] String callerFile = null, [CallerLineNumber] Int32 callerLine = 0)
        {
            this._callerMemberName = callerMember;
            this._callerFilePath = callerFile;
            this._callerLineNumber = callerLine;
        }

        /// <summary>
        /// Erzeugt die Informationen zur Stelle, an der diese Methode aufgerufen wird.
        /// </summary>
        public static SiCCallSiteInfo Create([CallerMemberName] String callerMember = null, [CallerFilePath] String callerFile = null, [CallerLineNumber] Int32 callerLine = 0)
        {
            return new SiCCallSiteInfo(callerMember, callerFile, callerLine);
        }
    }
}
