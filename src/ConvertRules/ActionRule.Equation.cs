/*
 * Converts Blue Prism action stages that call the LibEquation or LibSelenium_v1 objects into
 * designer blocks taken from contex.BlocksPalette. Each LibEquation action method checks
 * xAction.Resource.Action against one action name and returns null when it differs. On a match, it
 * creates a palette block with the stage id, copies named input or output parameters into the
 * block's properties with _setPropertyByParamName, and wraps the block with createResult.
 * EraseAndWriteInField instead hands its block to WriteResultWithWriteBlock, which adds a second,
 * chained write block. The Selenium converter gates conversion on the object name and has a helper
 * for two alternative parameters.
 */
using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using BluePrismCnv.Business.Sherpa;
using DesignerItem = SherpaCore.Models.DesignerItem;

namespace BluePrismCnv.Business.ConvertRules;

/// <summary>
/// Правило для конвертирования блоков действий
/// </summary>
internal partial class ActionRule : WithArgumentsRule<ActionRule>
    , IWithConvertResultConverter
    , IExConverters
{
    /// <summary>
    /// Конвертер для блоков из библиотеки LibEquation
    /// </summary>
    private partial class LibEquationConverter : IBOConverter<LibEquationConverter>
    {
        public LibEquationConverter(in ConvertContext contex) : base("LibEquation", contex) { }
        /// <summary>
        /// Builds the write half of an erase-and-write pair. It creates a second palette block,
        /// fills it from the same CursorPosX, CursorPosY and Value inputs that WriteInField uses,
        /// and returns it together with xItem's result. Unlike the per-action methods, it takes a
        /// block the caller has already created.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private MultipleConvertResult WriteResultWithWriteBlock(in XAction xAction, DesignerItem xItem)
        {
            // No stage id is passed here, unlike the other Create calls in this file; xItem is the
            // block created with xAction.Stageid.
            DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockb76ad2");
            var listINParams = xAction.GetInputs();
            _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "CursorPosX", listINParams);
            _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "CursorPosY", listINParams);
            _setPropertyByParamName(item.Content.Properties["Text"], xAction, "Value", listINParams);
            // The write block's result takes the stage's own NextId and subsheet, so this block
            // links onward to whatever followed the original stage.
            RuleConvertResult writeResult = new RuleConvertResult()
            {
                HeadItem = item,
                SubsheetId = xAction.Subsheet.SubsheetId,
                NextId = xAction.NextId
            };

            // The write block's ID is passed as the next id, so xItem's result points at the
            // write block. Flow runs xItem, then the write block, then on to xAction.NextId.
            var actionResult = IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, xItem, item.ID);

            // Both results are returned, write block first, inside one container whose status is
            // set to ConvertStatusEm.Skip.
            return new MultipleConvertResult()
            {
                Results = new[] { writeResult, actionResult },
                Status = ConvertStatusEm.Skip
            };
        }

        /// <summary>
        /// Очищает поле ввода и отправляет текст
        /// </summary>
        /// <returns></returns>
        private RuleConvertResult EraseAndWriteInField(in XAction xAction)
        {
            // Every action method below has this shape: an exact, case-sensitive string comparison
            // on the action name, and null when it differs.
            if (xAction.Resource.Action == "EraseAndWriteInField")
            {
                // This block gets only the cursor coordinates; the text is written by the second
                // block built in WriteResultWithWriteBlock, which reads the same CursorPosX and
                // CursorPosY inputs.
                var item = DesignerItem.Create(contex.BlocksPalette, "MyBlock0fba84", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "CursorPosX", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "CursorPosY", listINParams);

                // The two-block result is returned as this method's RuleConvertResult, so one Blue
                // Prism stage becomes two chained designer blocks.
                return WriteResultWithWriteBlock(xAction, item);
            }

            return null;
        }

        /// <summary>
        /// Запускает процесс
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult Launch(in XAction xAction)
        {
            if (xAction.Resource.Action == "Launch")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock4a4459", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                // Launch reads from both lists: Unit and Credential come from the inputs, while
                // the session name and NightMode are taken from the outputs.
                var listOutParams = xAction.GetOutputs();
                _setPropertyByParamName(item.Content.Properties["Unit"], xAction, "Unit", listINParams);
                _setPropertyByParamName(item.Content.Properties["Credentials"], xAction, "Credential", listINParams);
                _setPropertyByParamName(item.Content.Properties["Session"], xAction, "EQSessionName", listOutParams);
                _setPropertyByParamName(item.Content.Properties["NightMode"], xAction, "NightMode", listOutParams);
                // null is passed as the third argument here and in the other single-block methods,
                // whereas the erase path passes the write block's ID there.
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Изменяем опцию
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult ChangeOption(in XAction xAction)
        {
            if (xAction.Resource.Action == "ChangeOption")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock524c34", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                // The Blue Prism parameter name is given in Russian, spelled exactly as here.
                _setPropertyByParamName(item.Content.Properties["Option"], xAction, "Наименование опции", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Переходим к работе с другим юнитом
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult ChangeUnit(in XAction xAction)
        {
            if (xAction.Resource.Action == "ChangeUnit")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock8cc5c7", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["Unit"], xAction, "Unit", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Закрываем сессию
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult Close(in XAction xAction)
        {
            if (xAction.Resource.Action == "Close")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockae2629", xAction.Stageid);

                var listINParams = xAction.GetInputs();
                // Close and Focus both read the session from Session_ID, while Connect reads it
                // from a parameter named Session.
                _setPropertyByParamName(item.Content.Properties["Session"], xAction, "Session_ID", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <inheritdoc/>
        private RuleConvertResult Connect(in XAction xAction)
        {
            if (xAction.Resource.Action == "Connect")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock4dca0c", xAction.Stageid);

                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["Session"], xAction, "Session", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Устанавливает курсор на заданные координаты
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult Set_cursor_position(in XAction xAction)
        {
            if (xAction.Resource.Action == "Set cursor position")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock911dac", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                // The input names here contain a space before X and Y, unlike the CursorPosX pair
                // used by the write methods; each method carries its own spelling.
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "CorsorPos X", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "CursorPos Y", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Считывает блок в заданных координат
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult ReadBlock(in XAction xAction)
        {
            if (xAction.Resource.Action == "ReadBlock")
            {
                // ReadBlock and ReadScreen create the same palette block and copy the same four
                // coordinates and Value output, so the two actions convert identically.
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockb0aef7", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "StartPositionX", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "StartPositionY", listINParams);
                _setPropertyByParamName(item.Content.Properties["EndX"], xAction, "EndPositionX", listINParams);
                _setPropertyByParamName(item.Content.Properties["EndY"], xAction, "EndPositionY", listINParams);
                // Value is taken from the output list, while the four coordinates above come from
                // the inputs.
                var listOutParams = xAction.GetOutputs();
                _setPropertyByParamName(item.Content.Properties["Value"], xAction, "Value", listOutParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Читает блок в заданных координат
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult ReadScreen(in XAction xAction)
        {
            if (xAction.Resource.Action == "ReadScreen")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockb0aef7", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "StartPositionX", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "StartPositionY", listINParams);
                _setPropertyByParamName(item.Content.Properties["EndX"], xAction, "EndPositionX", listINParams);
                _setPropertyByParamName(item.Content.Properties["EndY"], xAction, "EndPositionY", listINParams);
                var listOutParams = xAction.GetOutputs();
                _setPropertyByParamName(item.Content.Properties["Value"], xAction, "Value", listOutParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Уточняет координаты поля для получения данных с экрана по текущей строке (если успешно, то возвращает строку с датой)
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult ReadField(in XAction xAction)
        {
            if (xAction.Resource.Action == "ReadField")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock572321", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "CursorPos X", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "CursorPos Y", listINParams);
                // ReadField takes one start point plus the 'String length' input, instead of the
                // start and end rectangle that ReadBlock uses.
                _setPropertyByParamName(item.Content.Properties["Length"], xAction, "String length", listINParams);
                var listOutParams = xAction.GetOutputs();
                _setPropertyByParamName(item.Content.Properties["Value"], xAction, "Value", listOutParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <inheritdoc />
        private RuleConvertResult WriteInFields(in XAction xAction)
        {
            if (xAction.Resource.Action == "WriteInFields")
            {
                // WriteInFields and WriteInField map to the same palette block and parameters as
                // the write block built in WriteResultWithWriteBlock.
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockb76ad2", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "CursorPosX", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "CursorPosY", listINParams);
                _setPropertyByParamName(item.Content.Properties["Text"], xAction, "Value", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <inheritdoc />
        private RuleConvertResult WriteInField(in XAction xAction)
        {
            // Same palette block and parameter mapping as WriteInFields; only the action name
            // checked differs.
            if (xAction.Resource.Action == "WriteInField")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockb76ad2", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["StartX"], xAction, "CursorPosX", listINParams);
                _setPropertyByParamName(item.Content.Properties["StartY"], xAction, "CursorPosY", listINParams);
                _setPropertyByParamName(item.Content.Properties["Text"], xAction, "Value", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// отправляет горячую клавишу или последовательность клавиш
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult Send_key(in XAction xAction)
        {
            if (xAction.Resource.Action == "Send key")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlockd1a60f", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                // _setSendKeyPropertyByParamName returns the key text it could not map. Any result
                // other than the empty string, null included, is logged as an error, but the block
                // is still built and returned.
                var unmatchedKey = _setSendKeyPropertyByParamName(item.Content.Properties["Key"], xAction, "Key", listINParams);
                if (unmatchedKey != "")
                {
                    contex.AddMessageToLogWithHead(
                        MsgLevelEm.Error
                        , xAction
                        , $"The action with the parameter 'key={unmatchedKey}' dosn't macth"
                        , StageEm.Algorithm
                    );
                }
                // The repeat count goes through _setEquationPropertyByParamName rather than the
                // plain setter; its input name is in Russian.
                _setEquationPropertyByParamName(item.Content.Properties["Repeat"], xAction, "Кол-во повторений", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Получает фокус
        /// </summary>
        /// <param name="xAction"></param>
        /// <returns></returns>
        private RuleConvertResult Focus(in XAction xAction)
        {
            if (xAction.Resource.Action == "Focus")
            {
                DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "MyBlock03e08c", xAction.Stageid);
                var listINParams = xAction.GetInputs();
                _setPropertyByParamName(item.Content.Properties["Session"], xAction, "Session_ID", listINParams);
                return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
            }

            return null;
        }

        /// <summary>
        /// Создает блок-заглушку для действия, не найденного в палитре
        /// </summary>
        /// <returns></returns>
        private RuleConvertResult TODO(in XAction xAction)
        {
            contex.AddMessageToLogWithHead(
                MsgLevelEm.Error
                , xAction
                , $"This action activity was not found in the LibEquation palette. Created TODO block with name '{xAction.Name}'."
                , StageEm.Algorithm
            );

            // The placeholder gets xAction.Stageid, like the blocks created by the real action
            // methods.
            DesignerItem item = DesignerItem.Create(contex.BlocksPalette, "ToDoBlock", xAction.Stageid);

            return IWithConvertResultConverter.ToConvertResultConverter.createResult(xAction, item, null);
        }
    }

    /// <summary>
    /// Конвертер для блоков из библиотеки Selenium
    /// </summary>
    private partial class LibSeleniumConverter : IBOConverter<LibSeleniumConverter>
    {
        /// <summary>
        /// The object name passed to the base is LibSelenium_v1, the same string Convert checks
        /// below.
        /// </summary>
        public LibSeleniumConverter(in ConvertContext contex) : base("LibSelenium_v1", contex) { }
        /// <summary>
        /// Only stages whose Resource.Object is exactly LibSelenium_v1 reach base.Convert; any
        /// other object gives null without base.Convert being called.
        /// </summary>
        public override RuleConvertResult Convert(in XAction xAction)
            => xAction.Resource.Object == "LibSelenium_v1" ? base.Convert(in xAction) : null;
        
        /// <summary>
        /// Fills a text property from one of two Blue Prism inputs, chosen by the value already set
        /// on a list property. Example: if property_list.Value equals SHERPA_prmTwo, the expression
        /// of the input named BP_prmTwo goes to property_text. A value matching neither leaves
        /// property_text untouched, and if both Sherpa values are equal the first branch wins.
        /// </summary>
        [IWithConvertResultConverter.NonConvertMethod]
        private void _twoParamOptionalWithText(
                in Property property_list,
                in Property property_text,
                in XAction xAction,
                string BP_prmOne,
                string BP_prmTwo,
                in string SHERPA_prmOne,
                in string SHERPA_prmTwo,
                in IEnumerable<XParam> xParams
            )
        {
            var text = "";
            if (property_list.Value == SHERPA_prmOne)
            {
                try
                {
                    // Single throws when no parameter, or more than one, has that name, and also
                    // when xParams is null; the catch turns each of these into a logged error.
                    text = xParams.Single(x => x.Name == BP_prmOne).Expression;
                }
                catch 
                {
                    contex.AddMessageToLogWithHead(
                        MsgLevelEm.Error, xAction
                        , $"The action '{xAction.Resource.Action}' block with parametr '{BP_prmOne} ' is not correct. Block name to the Sherpa Rpa Project - '{xAction.Name}'."
                        , StageEm.Algorithm
                    );
                    // Returning here leaves property_text as it was and skips the second branch.
                    return;
                }

                // An empty or whitespace-only expression is skipped, so property_text keeps its
                // existing value.
                if (!String.IsNullOrWhiteSpace(text))
                    IExConverters.setPropertyFromExpression(in property_text, in text, in contex, xAction);
            }
            else if (property_list.Value == SHERPA_prmTwo)
            {
                try
                {
                    // Same lookup for the second name, with the same error handling for a missing
                    // or duplicated parameter.
                    text = xParams.Single(x => x.Name == BP_prmTwo).Expression;
                }
                catch
                {
                    contex.AddMessageToLogWithHead(
                        MsgLevelEm.Error, xAction
                        , $"The action '{xAction.Resource.Action}' block with parametr {BP_prmTwo} is not correct. Block name to the Sherpa Rpa Project - '{xAction.Name}'."
                        , StageEm.Algorithm
                    );
                    return;
                }

                // As in the first branch, a blank expression leaves property_text unchanged.
                if (!String.IsNullOrWhiteSpace(text))
                    IExConverters.setPropertyFromExpression(in property_text, in text, in contex, xAction);
            }
        }
    }
}
