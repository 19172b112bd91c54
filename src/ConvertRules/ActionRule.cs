using System;

using Helpers;
using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore;
using SherpaCore.Models;

using Type = System.Type;

namespace BluePrismCnv.Business.ConvertRules
{
    #region ConvertResult types

    #endregion ConvertResult types
}
