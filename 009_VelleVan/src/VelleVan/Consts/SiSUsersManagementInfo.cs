/*
 * Serializable class declaring no members beyond its implicit parameterless constructor.
 */
using System;

namespace VelleVan.Consts
{
    [Serializable]
    public class SiSUsersManagementInfo
    {
    }
}
