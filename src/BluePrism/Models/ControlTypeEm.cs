/*
 * Control types numbered one apart from 50000, so each value is 50000 plus its position in the
 * list.
 */
using System.Collections.Generic;

namespace BluePrismCnv.Business.BluePrism.Models
{
    public enum ControlTypeEm
    {
        /// <summary>
        /// Only Button sets a value, and later members count up by one: Edit is 50004 and AppBar
        /// 50040, so inserting or reordering members shifts every later value.
        /// </summary>
        Button = 50000,
        Calendar,
        CheckBox,
        ComboBox,
        Edit,
        Hyperlink,
        Image,
        ListItem,
        List,
        Menu,
        MenuBar,
        MenuItem,
        ProgressBar,
        RadioButton,
        ScrollBar,
        Slider,
        Spinner,
        StatusBar,
        Tab,
        TabItem,
        Text,
        ToolBar,
        ToolTip,
        Tree,
        TreeItem,
        Custom,
        Group,
        Thumb,
        DataGrid,
        DataItem,
        Document,
        SplitButton,
        Window,
        Pane,
        Header,
        HeaderItem,
        Table,
        TitleBar,
        Separator,
        SemanticZoom,
        AppBar
    }

}
