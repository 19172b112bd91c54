using System.Collections.Generic;

namespace BluePrismCnv.Business.BluePrism.Models
{
    /// <summary>
    /// Enumeration of the element types supported by the Element APIs.
    /// </summary>
    public enum ElementTypeEm
    {
        /// <summary>
        /// The element is an application element.
        /// </summary>
        Application,
        /// <summary>
        /// The element is an edit (text field) element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.Password)]
        Edit,
        /// <summary>
        /// The element is an password (password field) element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.Edit)]
        Password,
        /// <summary>
        /// The element is a ListBox.
        /// </summary>
        ListBox,
        /// <summary>
        /// The element is a RadioButton.
        /// </summary>
        RadioButton,
        /// <summary>
        /// The element is a CheckBox.
        /// </summary>
        CheckBox,
        /// <summary>
        /// The element is a .Net WinForms CheckBox.
        /// </summary>
        NetCheckBox,
        /// <summary>
        /// The element is a Button.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.RadioButton, ElementTypeEm.CheckBox, ElementTypeEm.NetCheckBox)]
        Button,
        /// <summary>
        /// The element is a ComboBox.
        /// </summary>
        ComboBox,
        /// <summary>
        /// The element is a ListView.
        /// </summary>
        ListView,
        /// <summary>
        /// The element is an ActiveX ListView.
        /// </summary>
        ListViewAx,
        /// <summary>
        /// The element is a Winforms TreeView.
        /// </summary>
        Treeview,
        /// <summary>
        /// The element is an ActiveX TreeView.
        /// </summary>
        TreeviewAx,
        /// <summary>
        /// The element is an ActiveX StatusBar.
        /// </summary>
        StatusBarAx,
        /// <summary>
        /// The element is a Winforms TabControl.
        /// </summary>
        TabControl,
        /// <summary>
        /// The element is a trackbar.
        /// </summary>
        TrackBar,
        /// <summary>
        /// The element is a spinner.
        /// </summary>
        UpDown,
        /// <summary>
        /// The element is a Winforms Datetimepicker.
        /// </summary>
        DateTimePicker,
        /// <summary>
        /// The element is a Winforms MonthCalPicker.
        /// </summary>
        MonthCalPicker,
        /// <summary>
        /// The element is a scrollbar.
        /// </summary>
        ScrollBar,
        /// <summary>
        /// The element is a .Net Label.
        /// </summary>
        Label,
        /// <summary>
        /// The element is a .Net LinkLabel
        /// </summary>
        NetLinkLabel,
        /// <summary>
        /// The element is a win32 toolbar.
        /// </summary>
        Toolbar,
        /// <summary>
        /// The element is a .Net DataGrid.
        /// </summary>
        DataGrid,
        /// <summary>
        /// The element is a .Net DataGridView.
        /// </summary>
        DataGridView,
        /// <summary>
        /// The element represents a window.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.DataGrid, ElementTypeEm.DataGridView, ElementTypeEm.RadioButton, ElementTypeEm.CheckBox, ElementTypeEm.Button, ElementTypeEm.Edit, ElementTypeEm.ListBox, ElementTypeEm.ComboBox, ElementTypeEm.ListView, ElementTypeEm.Treeview, ElementTypeEm.TabControl, ElementTypeEm.TrackBar, ElementTypeEm.UpDown, ElementTypeEm.DateTimePicker, ElementTypeEm.MonthCalPicker, ElementTypeEm.ScrollBar, ElementTypeEm.Label, ElementTypeEm.Toolbar)]
        Window,
        /// <summary>
        /// The element is an ActiveX MSFlexGrid.
        /// </summary>
        MSFlexGrid,
        /// <summary>
        /// The element is an apexgrid.
        /// </summary>
        ApexGrid,
        /// <summary>
        /// The element is an unusual .Net Winform's control that is hosted by a win32 dialog and will not be detected
        /// by any .Net element mechanism.  It must be hooked into by use of its window id, just as if it were a
        /// win32 element.  Examples of this kind of control include the .Net MonthCalPicker control, .Net Trackbar
        /// and Win32 toolbar controls,
        /// </summary>
        DTPicker,
        /// <summary>
        /// The element is a Win32 window rectangle - used for inspecting hidden or unknown controls.
        /// </summary>
        WindowRect,
        /// <summary>
        /// The element is a Win32 Listview.
        /// </summary>
        Win32ListRegion,
        /// <summary>
        /// The element is a Win32 grid region.
        /// </summary>
        Win32GridRegion,
        /// <summary>
        /// The element is a TerminalField.
        /// </summary>
        TerminalField,
        /// <summary>
        /// The element is an accessibility button element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAElement)]
        AAButton,
        /// <summary>
        /// The element is an accessibility checkbox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAElement)]
        AACheckBox,
        /// <summary>
        /// The element is an accessibility combobox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAElement)]
        AAComboBox,
        /// <summary>
        /// The element is an accessibility listbox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAElement)]
        AAListBox,
        /// <summary>
        /// The element is an accessibility radiobutton element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAElement)]
        AARadioButton,
        /// <summary>
        /// The element is an accessibility edit element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAElement)]
        AAEdit,
        /// <summary>
        /// The element is an accessibility unknown/generic element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.AAButton, ElementTypeEm.AACheckBox, ElementTypeEm.AAComboBox, ElementTypeEm.AAListBox, ElementTypeEm.AARadioButton, ElementTypeEm.AAEdit)]
        AAElement,
        /// <summary>
        /// The element is a UI Automation window element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAWindow,
        /// <summary>
        /// The element is a UI Automation button element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAButton,
        /// <summary>
        /// The element is a UI Automation checkbox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIACheckBox,
        /// <summary>
        /// The element is a UI Automation radiobutton element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIARadio,
        /// <summary>
        /// The element is a UI Automation edit element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAEdit,
        /// <summary>
        /// The element is a UI Automation menu element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAMenu,
        /// <summary>
        /// The element is a UI Automation menu item element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAMenuItem,
        /// <summary>
        /// The element is a UI Automation combobox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAComboBox,
        /// <summary>
        /// The element is a UI Automation list element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAList,
        /// <summary>
        /// The element is a UI Automation list item element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAListItem,
        /// <summary>
        /// The element is a UI Automation tab element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIATabControl,
        /// <summary>
        /// The element is a UI Automation tab element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIATabItem,
        /// <summary>
        /// The element is a UI Automation hyperlink element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIAHyperlink,
        /// <summary>
        /// The element is a UI Automation table element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIATable,
        /// <summary>
        /// The element is a UI Automation tree element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIATreeView,
        /// <summary>
        /// The element is a UI Automation tree item element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAElement)]
        UIATreeViewItem,
        /// <summary>
        /// The element is a UI Automation unknown/generic element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.UIAButton, ElementTypeEm.UIACheckBox, ElementTypeEm.UIARadio, ElementTypeEm.UIAEdit, ElementTypeEm.UIAMenu, ElementTypeEm.UIAMenuItem, ElementTypeEm.UIAComboBox, ElementTypeEm.UIAList, ElementTypeEm.UIAListItem, ElementTypeEm.UIATable, ElementTypeEm.UIAHyperlink, ElementTypeEm.UIATreeView, ElementTypeEm.UIATreeViewItem, ElementTypeEm.UIAWindow, ElementTypeEm.UIATabControl, ElementTypeEm.UIATabItem)]
        UIAElement,
        /// <summary>
        /// The element is a Web Button element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebButton,
        /// <summary>
        /// The element is a Web Checkbox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebCheckBox,
        /// <summary>
        /// The element is a Web Form element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebForm,
        /// <summary>
        /// The element is a Web Link element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement, ElementTypeEm.WebButton)]
        WebLink,
        /// <summary>
        /// The element is a Web List element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebList,
        /// <summary>
        /// The element is a Web ListItem element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebListItem,
        /// <summary>
        /// The element is a Web Menu element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebMenu,
        /// <summary>
        /// The element is a Web MenuItem element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebMenuItem,
        /// <summary>
        /// The element is a Web Radio element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebRadio,
        /// <summary>
        /// The element is a Web Slider element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebSlider,
        /// <summary>
        /// The element is a Web Table element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebTable,
        /// <summary>
        /// The element is a Web TableItem element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebTableItem,
        /// <summary>
        /// The element is a Web Text element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement, ElementTypeEm.WebTextEdit)]
        WebText,
        /// <summary>
        /// The element is a Web Text element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebTextEdit,
        /// <summary>
        /// The element is a Web ProgressBar element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebElement)]
        WebProgressBar,
        /// <summary>
        /// The element is a WEB element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.WebButton, ElementTypeEm.WebCheckBox, ElementTypeEm.WebForm, ElementTypeEm.WebLink, ElementTypeEm.WebList, ElementTypeEm.WebListItem, ElementTypeEm.WebMenu, ElementTypeEm.WebMenuItem, ElementTypeEm.WebRadio, ElementTypeEm.WebSlider, ElementTypeEm.WebTable, ElementTypeEm.WebTableItem, ElementTypeEm.WebText, ElementTypeEm.WebTextEdit, ElementTypeEm.WebProgressBar)]
        WebElement,
        /// <summary>
        /// The element is a Html Button element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTML)]
        HTMLButton,
        /// <summary>
        /// The element is a Html Check Box element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTML)]
        HTMLCheckBox,
        /// <summary>
        /// The element is a Html Radio Button element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTML)]
        HTMLRadioButton,
        /// <summary>
        /// The element is a Html EditBox element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTML)]
        HTMLEdit,
        /// <summary>
        /// The element is a Html Combo Box element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTML)]
        HTMLCombo,
        /// <summary>
        /// The element is a Html Table element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTML)]
        HTMLTable,
        /// <summary>
        /// The element is a HTML element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.HTMLButton, ElementTypeEm.HTMLCheckBox, ElementTypeEm.HTMLRadioButton, ElementTypeEm.HTMLEdit, ElementTypeEm.HTMLCombo, ElementTypeEm.HTMLTable)]
        HTML,
        /// <summary>
        /// The element is a Java TextField.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.JavaPasswordEdit)]
        JavaEdit,
        /// <summary>
        /// The element is a Java PasswordField.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.JavaEdit)]
        JavaPasswordEdit,
        /// <summary>
        /// The element is a Java CheckBox.
        /// </summary>
        JavaCheckBox,
        /// <summary>
        /// The element is a Java RadioButton.
        /// </summary>
        JavaRadioButton,
        /// <summary>
        /// The element is a Java ToggleButton.
        /// </summary>
        JavaToggleButton,
        /// <summary>
        /// The element is a Java MenuItem.
        /// </summary>
        JavaMenuItem,
        /// <summary>
        /// The element is a Java Menu.
        /// </summary>
        JavaMenu,
        /// <summary>
        /// The element is a Java Button.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.JavaRadioButton, ElementTypeEm.JavaCheckBox, ElementTypeEm.JavaToggleButton, ElementTypeEm.JavaMenuItem, ElementTypeEm.JavaMenu)]
        JavaButton,
        /// <summary>
        /// The element is a Java ScrollBar.
        /// </summary>
        JavaScrollBar,
        /// <summary>
        /// The element is a Java Combobox.
        /// </summary>
        JavaComboBox,
        /// <summary>
        /// The element is a Java Dialog.
        /// </summary>
        JavaDialog,
        /// <summary>
        /// The element is a Java TabSelector.
        /// </summary>
        JavaTabSelector,
        /// <summary>
        /// The element is a Java ProgressBar.
        /// </summary>
        JavaProgressBar,
        /// <summary>
        /// The element is a Java TrackBar.
        /// </summary>
        JavaTrackBar,
        /// <summary>
        /// The element is a Java UpDown.
        /// </summary>
        JavaUpDown,
        /// <summary>
        /// The element is a Java Table.
        /// </summary>
        JavaTable,
        /// <summary>
        /// The element is a Java TreeView.
        /// </summary>
        JavaTreeView,
        /// <summary>
        /// The element is a Java TreeNode.
        /// </summary>
        JavaTreeNode,
        /// <summary>
        /// The element is a Java ListBox.
        /// </summary>
        JavaListBox,
        /// <summary>
        /// The element is a Java TabControl.
        /// </summary>
        JavaTabControl,
        /// <summary>
        /// The element is a Java ToolBar.
        /// </summary>
        JavaToolBar,
        /// <summary>
        /// The element is a Java PopupMenu.
        /// </summary>
        JavaPopupMenu,
        /// <summary>
        /// The element is a Java element.
        /// </summary>
        [AllowedAlternatives(ElementTypeEm.JavaEdit, ElementTypeEm.JavaPasswordEdit, ElementTypeEm.JavaCheckBox, ElementTypeEm.JavaRadioButton, ElementTypeEm.JavaToggleButton, ElementTypeEm.JavaMenuItem, ElementTypeEm.JavaMenu, ElementTypeEm.JavaButton, ElementTypeEm.JavaScrollBar, ElementTypeEm.JavaComboBox, ElementTypeEm.JavaDialog, ElementTypeEm.JavaTabSelector, ElementTypeEm.JavaProgressBar, ElementTypeEm.JavaTrackBar, ElementTypeEm.JavaUpDown, ElementTypeEm.JavaTable, ElementTypeEm.JavaTreeView, ElementTypeEm.JavaTreeNode, ElementTypeEm.JavaListBox, ElementTypeEm.JavaTabControl, ElementTypeEm.JavaToolBar, ElementTypeEm.JavaPopupMenu)]
        Java,
        /// <summary>
        /// The element is a DDE element.
        /// </summary>
        DDEElement,
        /// <summary>
        /// The element is a SAP element.
        /// </summary>
        SAPComponent,
        /// <summary>
        /// The element is a SAP status bar element.
        /// </summary>
        SAPStatusBar,
        /// <summary>
        /// The element is a SAP title bar element.
        /// </summary>
        SAPTitleBar,
        /// <summary>
        /// The element is a SAP main window element.
        /// </summary>
        SAPMainWindow,
        /// <summary>
        /// The element is a SAP calendar element.
        /// </summary>
        SAPCalendar,
        /// <summary>
        /// The element is a SAP grid element.
        /// </summary>
        SAPGridView,
        /// <summary>
        /// The element is a SAP password field element.
        /// </summary>
        SAPPasswordField,
        /// <summary>
        /// The element is a SAP textbox element.
        /// </summary>
        SAPTextBox,
        /// <summary>
        /// The element is a SAP combobox element.
        /// </summary>
        SAPComboBox,
        /// <summary>
        /// The element is a SAP okcode field element.
        /// </summary>
        SAPOkCodeField,
        /// <summary>
        /// The element is a SAP button element.
        /// </summary>
        SAPButton,
        /// <summary>
        /// The element is a SAP checkbox element.
        /// </summary>
        SAPCheckBox,
        /// <summary>
        /// The element is a SAP radiobutton element.
        /// </summary>
        SAPRadioButton,
        /// <summary>
        /// The element is a SAP tabstrip element.
        /// </summary>
        SAPTabStrip,
        /// <summary>
        /// The element is a SAP tab element.
        /// </summary>
        SAPTab,
        /// <summary>
        /// The element is a SAP control tree element.
        /// </summary>
        SAPCtrlTree,
        /// <summary>
        /// The element is a SAP user area element.
        /// </summary>
        SAPUserArea,
        /// <summary>
        /// The element is a SAP splitter element.
        /// </summary>
        SAPSplitter,
        /// <summary>
        /// The element is a SAP container shell element.
        /// </summary>
        SAPGuiContainerShell,
        /// <summary>
        /// The element is a SAP toolbar element.
        /// </summary>
        SAPToolbar,
        /// <summary>
        /// The element is a SAP menubar element.
        /// </summary>
        SAPMenubar,
        /// <summary>
        /// The element is a SAP label element.
        /// </summary>
        SAPLabel,
        /// <summary>
        /// The element is a SAP table element.
        /// </summary>
        SAPTable,
        /// <summary>
        /// The element is a SAP scrollbar element.
        /// </summary>
        SAPScrollbar,
        /// <summary>
        /// The element is a SAP scroll container element.
        /// </summary>
        SAPScrollContainer,
        /// <summary>
        /// The element is a SAP HTML viewer element.
        /// </summary>
        SAPHTMLViewer,
    }
}
