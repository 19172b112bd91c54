using System;

namespace BluePrismCnv.Business.ConvertRules
{
    internal record ToDoConvertResult : ContainerConvertResult
    {
        public static ToDoConvertResult Create(in BluePrism.Models.XStage xStage, in ConvertContext contex, in string prefixTag = "", in Sherpa.ConvertStatusEm status = Sherpa.ConvertStatusEm.Unconverted)
        {
            var item = SherpaCore.Models.DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xStage.Stageid);
            item.Content.IsCollapsedBlock = contex.ConvertSettings.IsCollapsedToDoContainers;

            var unknownStageLabel = $"Unknown {xStage.Type} '{xStage.Name}'";
            // A non-empty prefixTag goes on its own line above the label. When
            // IsOuterXmlAsToDoName is set, the stage's outer XML replaces the "Unknown Type
            // 'Name'" text.
            item.Content.DisplayName = (prefixTag == "" ? "" : prefixTag + Environment.NewLine) +
                                       (contex.ConvertSettings.IsOuterXmlAsToDoName ? Helpers.XmlHelper.OuterXml(xStage.Element) : unknownStageLabel);

            // Initializers run after the constructor, so the status given here replaces the
            // default Unconverted.
            return new ToDoConvertResult
            {
                HeadItem = item,
                Status = status,
                NextId = xStage.NextId
            };
        }

        /// <summary>
        /// After a conversion error, the chain continues at the stage's OnSuccessId rather than its
        /// NextId, and the status stays Unconverted.
        /// </summary>
        public static ToDoConvertResult CreateWhenConvertException(
            in BluePrism.Models.XStage xStage,
            in ConvertContext contex,
            in string errorMessage
            )
        {
            var item = SherpaCore.Models.DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xStage.Stageid);
            item.Content.IsCollapsedBlock = contex.ConvertSettings.IsCollapsedToDoContainers;

            item.Content.DisplayName = errorMessage + Environment.NewLine +
                                       (contex.ConvertSettings.IsOuterXmlAsToDoName ? Helpers.XmlHelper.OuterXml(xStage.Element) : "");

            return new ToDoConvertResult()
            {
                HeadItem = item,
                NextId = xStage.OnSuccessId
            };
        }

        public ToDoConvertResult()
        {
            Status = Sherpa.ConvertStatusEm.Unconverted;
        }

        internal override SherpaCore.Models.DesignerItem? HeadItem { get; init; } = null;
    }
}
