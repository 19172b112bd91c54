using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

using System.Linq.Expressions;

namespace BluePrismCnv.Business.ConvertRules
{
}
