/*
 * Serializable payload holding one selected list-menu item function; the constructor leaves that
 * field at its default.
 */
using System;

namespace VelleVan
{
    namespace Consts
    {
        [Serializable]
        public class SiSMessageWFAListMenuSelectedData
        {
            public SiEListMenuItemFunction eMenuItemFunction;
            public SiSMessageWFAListMenuSelectedData()
            {

            }
        }
    }
}
