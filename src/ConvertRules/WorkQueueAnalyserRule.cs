using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using Helpers;
using SherpaCore;
using SherpaCore.Models;

using WorkQueueCsMethodPair = Helpers.Pair<Helpers.ExtPair<SherpaCore.BlocksPalette, SherpaCore.Models.ToolboxItemSettings>, System.Reflection.MethodInfo>;
using BluePrismCnv.Business.BluePrism.Models.Stages;
using System.Linq.Expressions;

namespace BluePrismCnv.Business.ConvertRules
{
}
