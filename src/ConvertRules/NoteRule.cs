/*
 * Turns a note stage into one to-do block. The block's display name is "Note: " followed by the
 * inner XML of the stage's narrative child, which is empty when that child is absent. The result
 * has status Ok and continues to the stage's next id.
 */
using BluePrismCnv.Business.BluePrism.Models;
using BluePrismCnv.Business.Sherpa;
using SherpaCore.Models;
using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.ConvertRules
{
    internal class NoteRule : Rule<NoteRule>
    {
        protected override RuleConvertResult _convert(XStage xStage, ConvertContext contex)
        {
            _checkIsRuleMatched(xStage);



            var narrative = GetChild(xStage.Element, "narrative");//取得
            string comment = narrative?.InnerXml(true)??"";


            // The block takes the stage id as its own id.
            DesignerItem designerItem = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xStage.Stageid);
            designerItem.Content.DisplayName = $"Note: {comment}";




            return new ToDoConvertResult

            {
                HeadItem = designerItem,
                Status = ConvertStatusEm.Ok,
                NextId = xStage.NextId
            };
        }



    }
}
