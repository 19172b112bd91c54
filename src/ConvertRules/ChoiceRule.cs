using SherpaCore;
using SherpaCore.Models;
using Helpers;
using BluePrismCnv.Business.BluePrism.Models;

namespace BluePrismCnv.Business.ConvertRules
{
    #region ConvertResult types

    #endregion ConvertResult types
}
