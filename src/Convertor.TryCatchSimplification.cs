/*
 * Simplifies converted try-catch results on one page. A try-catch whose body is a single simple
 * block that can raise an error, and which is followed by an AbortContainer, is merged with that
 * block. The three results become one clone of the body, which takes the try-catch's ID and error
 * target and continues to the abort container's successor. The list is edited in place before the
 * page is built from it.
 */
using BluePrismCnv.Business;
using BluePrismCnv.Business.BluePrism;
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.ConvertRules;
using Helpers;
using Newtonsoft.Json;
using BluePrismCnv.Business.Sherpa;
using SherpaCore.Models;

namespace BluePrismCnv.Business
{
    #region Обработчик

    public partial class Convertor
    {

        #region Утилиты

        /// <summary>
        /// Упростить try-catch блоки заменив их соответствующими по функциональности акшионами
        /// </summary>
        private static void replaceSimpleTryCatches(in List<RuleConvertResult> convertResult, in ConvertContext context, in string subsheetName)
        {
            // A snapshot is taken because the loop removes items from convertResult.
            var tryCatchResults = convertResult.Where(x => x is TryCatchConvertResult).ToList();
            foreach (var tryCatchResult in tryCatchResults)
            {
                var tryBody = convertResult.FirstOrDefault(x => x.HeadItem.ID == tryCatchResult.NextId);
                if(tryBody == null)
                {
                    context.AddMessageToLog(MsgLevelEm.Warning, subsheetName, 
                        $"The '{tryCatchResult.HeadItem.Content.DisplayName}' tryCatch block has empty body.",
                        StageEm.Target);
                    continue;
                }
                // The body must have no parent other than the try-catch, otherwise merging would
                // redirect another path into the new block.
                var parentsList = tryBody.SearchParents(convertResult).Where(x => x != tryCatchResult).ToList();
                if (tryBody != null 
                    && parentsList.Count == 0
                    && tryBody.NextId != null
                    && tryBody.HeadItem.Content.IsSimpleBlock 
                    && tryBody.HeadItem.Content.CanRaiseError)
                {
                    var afterTryCatch = convertResult.FirstOrDefault(x => x.HeadItem.ID == tryBody.NextId);
                    if (afterTryCatch?.HeadItem.Content.InternalName == "AbortContainer")
                    {
                        // Links that pointed at the try-catch now reach the clone, because it
                        // takes the try-catch's ID. If the try-catch's error branch pointed at the
                        // body itself, the error target becomes that reused ID.
                        var collapsedBodyResult = tryBody with {
                            ErrorId = tryBody.HeadItem.ID == tryCatchResult.ErrorId ? tryCatchResult.HeadItem.ID : tryCatchResult.ErrorId,
                            NextId = afterTryCatch.NextId,
                            HeadItem = tryBody.HeadItem.CreateCloneWithNewId(tryCatchResult.HeadItem.ID)
                        };

                        // The try-catch and abort container leave the list, and the body is
                        // replaced by looking it up under its old ID.
                        convertResult.Remove(tryCatchResult);
                        convertResult.Remove(afterTryCatch);
                        convertResult.ReplaceItem(x => x.HeadItem.ID == tryBody.HeadItem.ID, collapsedBodyResult);
                    }
                }
            }
        }
        #endregion
    }

    #endregion
}
