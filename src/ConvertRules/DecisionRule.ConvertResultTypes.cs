using System.Net.Http.Headers;
using System.Security.Principal;

using BluePrismCnv.Business.BluePrism.Models;
using Helpers;
using SherpaCore.Models;
using SherpaCore;

namespace BluePrismCnv.Business.ConvertRules
{
    #region ConvertResult types

    #endregion ConvertResult types
}
