/*
 * Lists every step action as one named constant, with its integer value written out, from 0 to
 * 459. Most members carry attributes that attach plain strings for a category, a command
 * description, accepted parameters, the expected reply and usage examples. Members from Launch
 * (315) onward change pattern: most carry only a CommandId string, and a few carry no attribute at
 * all. The Obsolete attribute on three members resolves through the System import.
 */
using System;

namespace BluePrismCnv.Business.BluePrism.Models
{
    /// <summary>
    /// No underlying type is declared, so values are int. Each value is written out, so moving a
    /// member in the source never changes its number. Casting an int outside 0 to 459 still
    /// compiles; it gives an unnamed value that Enum.IsDefined reports as false and ToString prints
    /// as digits.
    /// </summary>
    public enum StepActionEm
    {
        /// <summary>
        /// Value 0 makes this the default of the enum: default(StepActionEm), a new array element
        /// and an unassigned field of this type all read as AACheckExists until something else is
        /// stored.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Checks to see if the Active Accessibility element can be identified.")]
        [Parameters("Those required to uniquely identify the element.")]
        AACheckExists = 0,

        /// <summary>
        /// The button choice travels in the shared 'newtext' slot, and an empty slot falls back to
        /// left. AAMouseClick (16) takes the same identifiers and button, and adds 'TargX' and
        /// 'TargY' in place of the centre point.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Clicks the mouse in the centre of an Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        AAClickCentre = 1,


        /// <summary>
        /// From here to AAGetValue, only the AAGet members carry a Response attribute; this one and
        /// AAFocus have none, so no reply format is recorded for them.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Performs the default action on the Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        AADefAction = 2,

        [Category(CategoryEm.Accessibility)]
        [Command("Gives focus to the Active Accessibility element.")]
        [Parameters("Identifiers to uniquely identify the element.")]
        AAFocus = 3,

        /// <summary>
        /// The reply is collection XML with a single 'Item Text' column. AAGetSelectedItems (11)
        /// gives collection XML for just the selected entries, and AAGetItemCount (9) gives a count
        /// with no XML.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Gets a list of all the items in a List or ComboBox Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collection xml representing the list. The collection contains a single column called 'Item Text'.")]
        AAGetAllItems = 4,

        /// <summary>
        /// Read side of AASetChecked (19). The reply carries the state as the text True or False
        /// after the prefix, and AASetChecked takes the same two words in NewText.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Gets the checked state of the Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESLUT:True\" if checked \"RESULT:False\" if not")]
        AAGetChecked = 5,

        [Category(CategoryEm.Accessibility)]
        [Command("Gets the description of the Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<description>\" where <description> is the description of the element.")]
        AAGetDescription = 6,

        /// <summary>
        /// Its Response names no reference frame for the bounds. AAGetElementScreenBounds, the next
        /// member, is the one described as screen relative, so use that member when screen
        /// coordinates are needed.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Gets the bounds of an Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element bounds.")]
        AAGetElementBounds = 7,

        [Category(CategoryEm.Accessibility)]
        [Command("Gets the screen relative bounds of an Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element screen bounds.")]
        AAGetElementScreenBounds = 8,

        /// <summary>
        /// Only ComboBox elements are named here, while AAGetAllItems and AAGetSelectedItems also
        /// accept List elements.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Gets the item count of a ComboBox Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<count>\" where <count> is the number of items in the ComboBox element.")]
        AAGetItemCount = 9,

        [Category(CategoryEm.Accessibility)]
        [Command("Gets the name of the Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<name>\" where <name> is the name of the element.")]
        AAGetName = 10,

        [Category(CategoryEm.Accessibility)]
        [Command("Gets a list of selected items in a List or ComboBox Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collection xml representing the list.")]
        AAGetSelectedItems = 11,

        /// <summary>
        /// The reply is a single value rather than collection XML, so for a list with several
        /// selected entries AAGetSelectedItems (11) is the member that returns all of them.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Gets the value of the selected item in a List or ComboBox Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the value of the selected item.")]
        AAGetSelectedItemText = 12,

        /// <summary>
        /// Unlike AAGetAllItems, this Response names no fixed column, so the layout of the returned
        /// collection is not set by this enum.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Gets the items within an Active Accessibility table")]
        [Parameters("Those required to uniquely identify the table")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml containing the items of the table.")]
        AAGetTable = 13,

        [Category(CategoryEm.Accessibility)]
        [Command("Gets the value of the Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the value of the element.")]
        AAGetValue = 14,

        /// <summary>
        /// Paired with AAShowDropDown (21); both take only element identifiers, and the member name
        /// alone gives the direction.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Hides the drop down of a drop down Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        AAHideDropDown = 15,

        /// <summary>
        /// 'TargX' and 'TargY' give the click point and 'newtext' the button. With 'newtext' left
        /// out, the click uses the left button, as it does for AAClickCentre.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Clicks the mouse in an Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element, plus 'TargX' and 'TargY', plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        AAMouseClick = 16,

        /// <summary>
        /// Here NewText holds an index, not item text. NewText=2 picks the item at index 2, not an
        /// item whose text reads "2". SelectItem (277) takes its 'newtext' the other way, as text
        /// to match.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Selects a item in a ComboBox Active Accessibility element.")]
        [Parameters("The index of the item to be selected specified by NewText and those required to uniquely identify the element.")]
        AASelectItem = 17,

        /// <summary>
        /// 'interval' is given in seconds, while Wait and WaitForInputIdle take milliseconds.
        /// interval=1 here pauses one second between keys, whereas timeout=1 on Wait is one
        /// thousandth of a second.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Activates the parent window of the AA element, gives focus to the AA element, and performs global send keys.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' (keys to send) and, optionally, 'interval' (seconds to wait between each key).")]
        AASendKeys = 18,

        /// <summary>
        /// NewText carries true or false, the same words AAGetChecked (5) returns after its prefix,
        /// so a value read there can be passed here unchanged.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Sets an Active Accessibility elements check state ")]
        [Parameters("NewText specifies a value of true or false. Those required to uniquely identify the element.")]
        AASetChecked = 19,

        [Category(CategoryEm.Accessibility)]
        [Command("Sets the value of an Active Accessibility element.")]
        [Parameters("The value to be set specified by NewText and those required to uniquely identify the element.")]
        AASetValue = 20,

        [Category(CategoryEm.Accessibility)]
        [Command("Shows the drop down of a drop down Active Accessibility element.")]
        [Parameters("Those required to uniquely identify the element.")]
        AAShowDropDown = 21,

        /// <summary>
        /// Verify-and-highlight contract shared with HtmlVerify, JabVerify, RegionVerify,
        /// TerminalVerify, UiaVerify, Verify and WebVerify. The highlight happens only when
        /// 'highlight' is set to "True"; leaving it out just checks that the element can be found.
        /// </summary>
        [Category(CategoryEm.Accessibility)]
        [Command("Verifies that the element can be found, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the element, and highlight which if set to \"True\" will highlight the element")]
        AAVerify = 22,

        /// <summary>
        /// Takes window identifiers like the Win32 members, but sits in CategoryEm.General. Per its
        /// Command text, the identifiers must select the main window, not a child window.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Activates the application, i.e. brings it to the foreground. This needs to be targetted to the application's main window.")]
        [Parameters("Those required to uniquely identify the main window.")]
        ActivateApp = 23,

        /// <summary>
        /// First ComActiveX member. Its Examples string shows the request syntax used across these
        /// attributes: the lower-case command name, then space-separated name=value pairs, with
        /// quotes around values that contain spaces.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Move the current position to the specified location in an ApexGrid.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' and 'starty' to specify the position.")]
        [Examples("apexgridgoto classname=APEXGridWndClass startx=2 starty=3")]
        ApexGridGoto = 24,

        /// <summary>
        /// Counterpart of StartApplication (296) for a process that is already running;
        /// DetachApplication (54) ends the attachment. One of processname or windowtitle must be
        /// given, and the second example gives both together. 'hook' defaults to False here but to
        /// True for StartApplication.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Similar to StartApplication, but 'attaches' to an already running application. The application can be identified by process name, a top-level window title, or both.\r\nOne or both of the processname and windowtitle parameters must be specified to identify the application. ")]
        [Parameters("processname - the process name, windowtitle - the window title, Optionally, hook - True or False(default) to determine whether to hook the target, optionally jab - True or False(default) to determine whether to use Java Access Bridge or not, and hook - True or False(default) to determine whether to hook the target application or not, and 'options' as a comma-separated list of additional (application type specific options) to set.")]
        [Examples("attachapplication windowtitle=\"Account Management\"\r\nattachapplication processname=iexplore.exe windowtitle=\"Hello - Microsoft Internet Explorer\"")]
        AttachApplication = 25,

        /// <summary>
        /// Terminal counterpart of AttachApplication, ended by DetachMainframe (55).
        /// LaunchMainframe (213) and TerminateMainframe (301) start and stop an emulator instead of
        /// joining one that is already open.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Attach to an existing terminal emulator")]
        AttachMainframe = 26,

        /// <summary>
        /// The reply is "RESULT:OK" or an error message, the same shape as AxTreeViewSelectNode
        /// (28). Both name the node by its text in NewText, not by an index.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Ensures that a named node in an ActiveX TreeView is visible, scrolling and expanding if necessary.")]
        [Parameters("NewText specifies the text of the node, plus those required to uniquely identify the window.")]
        [Response("\"RESULT:OK\" , or error message.")]
        AxTreeViewEnsureVisible = 27,

        [Category(CategoryEm.Win32)]
        [Command("Select a named node in an ActiveX TreeView.")]
        [Parameters("NewText specifies the text of the node, plus those required to uniquely identify the window.")]
        [Response("\"RESULT:OK\" , or  error message.")]
        AxTreeViewSelectNode = 28,

        /// <summary>
        /// Ends an operation started by Spy (294) or SpyBitmap (295); both list CANCEL among their
        /// replies, which is how a cancelled spy shows up to the caller.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Cancels the spying operation")]
        CancelSpy = 29,

        /// <summary>
        /// Checks a single item, so its example names a server, a topic and an item.
        /// CheckDdeServerAndTopicAvailable, the next member, stops at server and topic and names no
        /// item.
        /// </summary>
        [Category(CategoryEm.DDE)]
        [Command("CheckDDEElementReadable.")]
        [Parameters("None.")]
        [Examples("CheckDDEElementReadable DDEServerName=\"excel\" DDETopicName=\"Book1.xls\"  DDEItemName=\"r1c1\"")]
        CheckDdeElementReadable = 30,

        [Category(CategoryEm.DDE)]
        [Command("CheckDDEServerAndTopicAvailable.")]
        [Parameters("None.")]
        [Examples("CheckDDEServerAndTopicAvailable DDEServerName=\"excel\" DDETopicName=\"Book1.xls\"")]
        CheckDdeServerAndTopicAvailable = 31,

        /// <summary>
        /// Carries only Category and Command, so no inputs or reply format for it are recorded in
        /// this enum.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks an event.")]
        CheckEvent = 32,

        /// <summary>
        /// Field bounds use the same StartX, StartY, EndX and EndY set as GetField (79) and
        /// SetField (286). Here FieldText is the reference value compared with what is read, while
        /// those two accept FieldText only for compatibility and ignore it.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Check that a field exists, and identifies by comparing the value read to a reference value.")]
        [Parameters("StartX, StartY, EndX, EndY define the bounds of the field. FieldType is the type. FieldText contains the text that should be found in the field.")]
        CheckField = 33,

        /// <summary>
        /// Looks for text given in 'NewText' across four control kinds (ListBox, TreeView,
        /// ListView, TabControl) and replies "RESULT:True" or "RESULT:False".
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks that an item within a ListBox TreeView ListView or TabControl exists")]
        [Parameters("The text we are searching for specified by 'NewText' and those required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        CheckItemExists = 34,

        /// <summary>
        /// Replies with a bare YES or NO and no "RESULT:" prefix, unlike most check members, so a
        /// caller that strips a "RESULT:" prefix must treat this reply separately.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks if a given Window can be identified. Used to check if a Window is present, e.g. when waiting for a dialog to appear.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"YES\" if the Window was identified, or \"NO\" otherwise. ")]
        CheckWindow = 35,

        /// <summary>
        /// Its Command and Response text match IsWindowActive (173) word for word; only the name
        /// and the value differ between the two.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Indicates whether a window is the active window - the window which receives user input.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        CheckWindowActive = 36,

        [Category(CategoryEm.Win32)]
        [Command("Clears a selected items within a ListView Window.")]
        ClearSelection = 37,

        /// <summary>
        /// Finds its target by matching text. ClickTab and ClickToolbarButton, just below, find
        /// theirs by 'Position'.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Clicks an item in a Windows List View that matches the given text.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' containing the text to match.")]
        ClickItem = 38,

        [Category(CategoryEm.Win32)]
        [Command("Clicks a tab within an TabControl Window")]
        [Parameters("The index of the tab specified by 'Position' and those required to uniquely identify the window.")]
        ClickTab = 39,

        /// <summary>
        /// 'Position' counts from 1, so Position=1 is the first button and Position=3 the third.
        /// IsToolbarButtonChecked, IsToolbarButtonEnabled and IsToolbarButtonPressed use the same
        /// 1-based rule.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Clicks a button within a Toolbar Window")]
        [Parameters("The 1-based index (specified by 'Position') of the button of interest and those required to uniquely identify the window.")]
        ClickToolbarButton = 40,

        /// <summary>
        /// Clicks by posting button messages and leaves the pointer where it is. MouseClick (219)
        /// moves the pointer and clicks with mouse_event, which matters when the target reacts only
        /// to real pointer input.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("Clicks the mouse at a given position in a window, by sending WM_LBUTTONDOWN and WM_LBUTTONUP. The mouse pointer is not affected.")]
        [Parameters("Those required to uniquely identify the window, plus 'targx' and 'targy' to specify the position, 'newtext' (optional) which specifies the button 'left' (default) or 'right'.")]
        ClickWindow = 41,

        /// <summary>
        /// Centre variant of ClickWindow: no 'targx' or 'targy' are taken, and the point is the
        /// centre of the identified window.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("Clicks the mouse at the centre of a window, by sending WM_LBUTTONDOWN and WM_LBUTTONUP. The mouse pointer is not affected.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' (optional) which specifies the button 'left' (default) or 'right'.")]
        ClickWindowCentre = 42,

        /// <summary>
        /// Acts on the whole target application. CloseWindow, just below, sends WM_CLOSE to one
        /// identified window, which may leave the rest of the application running.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Closes the target application.")]
        CloseApplication = 43,

        [Category(CategoryEm.Win32)]
        [Command("Asks a window to close, using the WM_CLOSE message.")]
        [Parameters("Those required to uniquely identify the window.")]
        CloseWindow = 44,

        /// <summary>
        /// One of three tree-node members, with ExpandTreeNode (63) and ToggleTreeNode (302); each
        /// names the node in 'NewText' and needs the identifiers of the tree window.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Collapses the node of a treenode Window.")]
        [Parameters("The name of the node to collapse specified by 'NewText' and those required to uniquely identify the window.")]
        CollapseTreeNode = 45,

        /// <summary>
        /// Uses the rectangle set 'startx','starty','endx','endy' shared by the region members.
        /// Here 'colour' is required; UniformColour (307) makes it optional.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks if the specified region contains a given colour.")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty','endx' and 'endy' to define the rectangle, 'colour' with the colour to match against and potentially those parameters which define a list element or grid cell.")]
        ContainsColour = 46,

        /// <summary>
        /// Takes the same rectangle and 'imagevalue' as MatchImage (216). The Command text says
        /// this one checks whether the image is present, while MatchImage matches it.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks if the specified region contains a given image.")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty','endx' and 'endy' to define the rectangle, 'imagevalue' with the image to match against and potentially those parameters which define a list element or grid cell.")]
        ContainsImage = 47,

        /// <summary>
        /// No window identifiers are listed: TargX and TargY address the session directly.
        /// MouseClick, by contrast, places its coordinates inside an identified window.
        /// </summary>
        [Category(CategoryEm.Citrix)]
        [Command("Sends a mouse click to the Citrix session")]
        [Parameters("TargX the x co-ordinate, TargY the y co-ordinate, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        CtxMouseClick = 48,

        /// <summary>
        /// Sends keys to the session as a whole. CtxMouseClick, the member before, is its pointer
        /// counterpart, and both act on the session opened through StartCitrixSession (297).
        /// </summary>
        [Category(CategoryEm.Citrix)]
        [Command("Sends keys to the Citrix session")]
        [Parameters("NewText the formatted string specifying the keys to send")]
        CtxSendKeys = 49,

        /// <summary>
        /// Double-click counterpart of ClickWindow that leaves the pointer in place.
        /// MouseDoubleClick (222) does the same action by moving the pointer.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("Clicks the mouse at a given position in a window, by sending WM_LBTNDBLCLICK. The mouse pointer is not affected.")]
        [Parameters("Those required to uniquely identify the window, plus 'targx' and 'targy' to specify the position.")]
        DblClickWindow = 50,

        /// <summary>
        /// Read side of DdeSetText (52). An item is addressed by three names together (server,
        /// topic and item); leaving one out does not pick out a single field.
        /// </summary>
        [Category(CategoryEm.DDE)]
        [Command("Reads the text value from the specified DDE field.")]
        [Parameters("The 'DDEServerName', 'DDETopicName', 'DDEItemName' identifying the item whose value is to be read.")]
        [Examples("DDEGetText DDESeverName=MyServer DDETopicName=MyTopic DDEItemName=MyItem")]
        DdeGetText = 51,

        [Category(CategoryEm.DDE)]
        [Command("Sets the text value of the specified DDE field.")]
        [Parameters("The 'newtext' parameter specifies the value, plus 'DDEServerName', 'DDETopicName', 'DDEItemName' identifying the item whose value is to be set.")]
        [Examples("DDESetText newtext=hello DDESeverName=MyServer DDETopicName=MyTopic DDEItemName=MyItem")]
        DdeSetText = 52,

        /// <summary>
        /// Takes no parameters. The servers, topics and fields it lists are the names the other DDE
        /// members take as DDEServerName, DDETopicName and DDEItemName.
        /// </summary>
        [Category(CategoryEm.DDE)]
        [Command("Gets a list of servers, topics and fields available over DDE.")]
        [Parameters("None.")]
        [Examples("DDESnapshot")]
        DdeSnapshot = 53,


        /// <summary>
        /// Ends what AttachApplication set up; it takes no identifiers because it acts on the
        /// current connection rather than on a window.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Detaches an already running application.")]
        [Parameters("None.")]
        DetachApplication = 54,

        [Category(CategoryEm.Terminal)]
        [Command("Detach from the terminal emulator")]
        DetachMainframe = 55,


        /// <summary>
        /// Drag and drop is split over two steps: Drag (56) starts at a point and Drop (58)
        /// finishes at another, so a Drop is expected after a Drag. DragListviewItem with
        /// DropOntoListviewItem, and RegionStartDrag with RegionDropOnto, are the matching pairs.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Starts a drag and drop by dragging from a point.")]
        [Parameters("Those required to uniquely identify the window, plus 'TargX' and 'TargY' to define point at which to drop.")]
        Drag = 56,

        /// <summary>
        /// List-view form of the drag step; its drop partner is DropOntoListviewItem (59). Neither
        /// takes coordinates, only window identifiers.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Starts the Drag and Drop of a listview item")]
        [Parameters("Those required to uniquely identify the window.")]
        DragListviewItem = 57,

        [Category(CategoryEm.Win32)]
        [Command("Finishes a drag and drop by dropping at point.")]
        [Parameters("Those required to uniquely identify the window, plus 'TargX' and 'TargY' to define point at which to drop.")]
        Drop = 58,

        [Category(CategoryEm.Win32)]
        [Command("Ends the Drag and Drop of a listview item")]
        [Parameters("Those required to uniquely identify the window.")]
        DropOntoListviewItem = 59,

        /// <summary>
        /// Marked [Obsolete] with no message, so the C# compiler issues warning CS0612 wherever
        /// code names this member. StartSession (299) carries the same marker, and the member still
        /// exists and keeps its value 60.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Ends the session.")]
        [Obsolete]
        EndSession = 60,


        /// <summary>
        /// When both are given, 'ordinal' wins: ordinal=3 with newtext=Total makes the third item
        /// visible, counting from 1, not the item named Total. ScrollListviewToBottom and
        /// ScrollListviewToTop are described as using this same operation.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Ensures that the specified listview item is visible.")]
        [Parameters("ordinal and newtext, used to specify the item by 1-based index or by name (respectively). Only one parameter need be specified; index is used in preference to newtext.")]
        EnsureItemVisible = 61,

        /// <summary>
        /// 'nocheck' defaults to false. Setting it to true skips checking the return value of the
        /// DDE call, so a failed execute may then go unreported.
        /// </summary>
        [Category(CategoryEm.DDE)]
        [Command("Executes a command over DDE.")]
        [Parameters("newtext - the data to send, as part of the command. nocheck (optional, default false) - when true, the API function call's return value will not be checked (used to work around badly behaving apps).")]
        [Examples("ExecuteDDECommand DDEServerName=\"excel\" DDETopicName=\"Book1.xls\" newtext=\"[App.Minimize()]\"")]
        ExecuteDdeCommand = 62,


        [Category(CategoryEm.Win32)]
        [Command("Expands the node of a treenode Window.")]
        [Parameters("The name of the node to expand specified by 'NewText' and those required to uniquely identify the window.")]
        ExpandTreeNode = 63,

        /// <summary>
        /// One of four identifier dumps, with GetHtmlIdentifiers (81), GetJabIdentifiers (90) and
        /// GetWindowIdentifiers (115), all replying in the Spy format. GetIdentifier (83) fetches
        /// one named identifier instead of all of them.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Get all the current AA identifiers for the given element.")]
        [Parameters("Those required to uniquely identify the Active Accessibility element.")]
        [Response("Identifiers in the same format as from the spy command, or error message")]
        GetActiveAccessibilityIdentifiers = 64,


        /// <summary>
        /// Column names depend on the control. A simple control yields one 'Item Text' column, and
        /// a multi-column control yields its own column names where possible, so the returned
        /// schema is not fixed.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets all items from a control, as a collection.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:\" followed by some Automate collection xml, or error message. For simple controls, the collection contains a single column called 'Item Text'. For more controls with multiple columns themselves, the columns are named as in the control itself where possible.")]
        GetAllItems = 65,


        /// <summary>
        /// Grouped with GetApexGridContents and GetApexGridRow; all three take only window
        /// identifiers, and the names in their examples vary only in the class name passed.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the number of cols in an ApexGrid.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Examples("apexgridcols classname=ApexGridWndClass")]
        GetApexGridCols = 66,

        [Category(CategoryEm.ComActiveX)]
        [Command("Get the entire contents of an ApexGrid in collection form.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Examples("getapexgridcontents classname=ApexGrid.19")]
        GetApexGridContents = 67,

        [Category(CategoryEm.ComActiveX)]
        [Command("Get the number of rows in an ApexGrid.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Examples("apexgridrows classname=ApexGridWndClass")]
        GetApexGridRow = 68,

        /// <summary>
        /// Read side of SetChecked (282). The reply is "RESULT:True" or "RESULT:False", and
        /// SetChecked takes the check state in 'NewText'.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets whether a CheckBox is checked.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        GetChecked = 69,

        /// <summary>
        /// Takes no target because the clipboard belongs to the whole system session, so the reply
        /// is the same whichever window is in front.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Get the text contents of the clipboard.")]
        [Parameters("None.")]
        GetClipboard = 70,

        /// <summary>
        /// The 'Font' parameter names a defined font, the same kind of value ReadText takes in
        /// 'font' and VerifyFontRecSample in Font.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the conflicting character groups in a font.")]
        [Parameters("The name of the font of interest, using the 'Font' parameter.")]
        GetConflictingFontCharacters = 71,

        /// <summary>
        /// Its example identifies the control by 'x' and 'y' values, the same form used by
        /// GetDotNetControlProperty (74) and SetDotNetControlProperty (284).
        /// </summary>
        [Category(CategoryEm.DotNet)]
        [Command("Get the data from a .NET control")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' identifying the property name")]
        [Examples("getdatagriddata x=12 y=32")]
        GetDataGridData = 72,

        /// <summary>
        /// Replies with an ISO-formatted date and time. SetDateTimeValue (283) takes the same ISO
        /// format in 'newtext', so a value read here can be written back without reformatting.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets a date and time value from a DateTimePicker or Calendar Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<datetime>\" where <datetime> is the date/time as displayed in the control, formatted to ISO standard.")]
        GetDateTimeValue = 73,

        /// <summary>
        /// Here 'newtext' holds the property name. In SetDotNetControlProperty (284) the name moves
        /// to 'propname' and 'newtext' holds the value, so the two requests cannot reuse the same
        /// parameter layout.
        /// </summary>
        [Category(CategoryEm.DotNet)]
        [Command("Get the value of a property from a .NET control")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' identifying the property name")]
        [Examples("getdotnetcontrolproperty x=12 y=32 newtext=CurrentRowIndex")]
        GetDotNetControlProperty = 74,


        /// <summary>
        /// Reads from a DTPicker COM object rather than a DateTimePicker window.
        /// SetDTPickerDateTime (285) is its write side and accepts any parseable date, not only
        /// ISO.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Get a date and time value from a DTPicker COM object.")]
        [Parameters("Those required to uniquely identify the window.")]
        GetDTPickerDateTime = 75,

        /// <summary>
        /// 'elementindex' counts from 0. For a parent with three children, 0 to 2 are valid, 3
        /// gives MAX, and a child that exists but cannot be addressed gives NONE.
        /// root=&lt;anything&gt; in place of parent identifiers starts the walk at the root.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Get information about a particular element.")]
        [Parameters("The mode to use, the identifiers necessary to identify the parent (or root=<anything> to start at the root), plus 'elementindex' containing the index of the child element required, 0-n.")]
        [Response("The response is in the same format as for the Spy command. Additionally MAX means the child index is too high, and NONE means that child is not addressable.")]
        GetElement = 76,

        /// <summary>
        /// Marked [Obsolete], so references compile with warning CS0612. GetRelativeElementBounds
        /// (106) carries a Response text identical to this one.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("OBSOLETE: Gets the bounds of a window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the window bounds.")]
        [Obsolete]
        GetElementBounds = 77,

        [Category(CategoryEm.Win32)]
        [Command("Gets the screen relative bounds of a window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the windows screen bounds.")]
        GetElementScreenBounds = 78,

        /// <summary>
        /// FieldType is case sensitive: "Rectangular" and "MultilineWrapped" are accepted, and the
        /// text marks case as significant, so a spelling such as "rectangular" differs. FieldText
        /// is taken but not used.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Read the contents of a field.")]
        [Parameters("* StartX, StartY, EndX, EndY define the bounds of the field.\r\n* FieldType is the type, which can be either \"Rectangular\" or \"MultilineWrapped\", with the case being significant.\r\n* FieldText is accepted as a parameter, for compatibility, but ignored. ")]
        GetField = 79,

        /// <summary>
        /// Produces the document IDs that GetHtmlSource (82) and MarshalHtmlDocument (215) take in
        /// 'newtext', so one of those calls needs an ID from an earlier call to this member.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get all IHtmlDocument interfaces from an Internet Explorer ActiveX control that have been hooked in the target application.")]
        [Parameters("None.")]
        [Examples("gethtmldocuments")]
        GetHtmlDocuments = 80,

        [Category(CategoryEm.General)]
        [Command("Get all the current HTML identifiers for the given element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("Identifiers in the same format as from the spy command, or error message")]
        GetHtmlIdentifiers = 81,

        /// <summary>
        /// Returns the source of the document and of every nested frame, unlike HtmlGetInnerHtml
        /// and HtmlGetOuterHtml, which work on a single element.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the HTML source from an IHTMLDocument returned by the gethtmldocuments query. The source for the document and all nested frames is returned.")]
        [Parameters("newtext should contain an ID from a list returned by gethtmldocuments")]
        [Examples("gethtmlsource newtext=0C432330")]
        GetHtmlSource = 82,

        /// <summary>
        /// 'idtype' picks the technology: aa, html, window or jab. The reply starts "RESULT:"
        /// followed by the value, and on failure an error message is returned instead.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Get the current value of an identifier for the given element.")]
        [Parameters("'idname' is the name of the identifier, 'idtype' is the type (aa, html, window, jab), plus those required to uniquely identify the element.")]
        [Response("The following responses are possible:\r\n* RESULT:The idenfitier value\r\n* Error - error message")]
        GetIdentifier = 83,


        /// <summary>
        /// The item is chosen by 'Position' or by 'NewText'. The Parameters text does not say which
        /// one wins when both are given, unlike EnsureItemVisible, where it does.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets an item within a listview control.")]
        [Parameters("The index of the item specified by 'Position' or the text of the item specified by 'NewText' and those required to uniquely identify the window.")]
        GetItem = 84,

        /// <summary>
        /// The RECT order is left, top, bottom, right, not left, top, right, bottom. So
        /// "RECT:10,20,50,100" means left 10, top 20, bottom 50 and right 100.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the bounds of an item within a ListView Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("The bounding rectangle specified by \"RECT:<left>,<top>,<bottom>,<right>\"")]
        GetItemBounds = 85,

        /// <summary>
        /// Carries the same Command, Parameters and Response strings as GetItemBounds (85); only
        /// the name and the value 86 tell them apart, as also for GetItemScreenBoundsAsCollection
        /// (89).
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the bounds of an item within a ListView Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("The bounding rectangle specified by \"RECT:<left>,<top>,<bottom>,<right>\"")]
        GetItemBoundsAsCollection = 86,

        /// <summary>
        /// The Response text gives just the number and names no "RESULT:" prefix, unlike
        /// GetSelectedItemCount (107), whose reply does name one.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the number of items in a listbox, listview, tab control, toolbar etc.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("The number of items.")]
        GetItemCount = 87,

        /// <summary>
        /// The index counts from 0, so "RESULT:0" means the item shows the first image in the list
        /// view's image list.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the ImageIndex from the specified item of a Windows Listview.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<value>\" where <value> is the zero-based ImageIndex of the specified item.")]
        GetItemImageIndex = 88,

        [Category(CategoryEm.Win32)]
        [Command("Gets the bounds of an item within a ListView Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("The bounding rectangle specified by \"RECT:<left>,<top>,<bottom>,<right>\"")]
        GetItemScreenBoundsAsCollection = 89,

        [Category(CategoryEm.General)]
        [Command("Get all the current JAB identifiers for the given element.")]
        [Parameters("Those required to uniquely identify the JAB element.")]
        [Response("Identifiers in the same format as from the spy command, or error message")]
        GetJabIdentifiers = 90,

        /// <summary>
        /// Sits in CategoryEm.ComActiveX rather than Win32. Its example targets a window class name
        /// rather than a caption.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the entire contents of an Listview in collection form.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Examples("getlistviewcontents classname=ListView20WndClass")]
        GetListViewContents = 91,

        /// <summary>
        /// Rows and columns count from 1, so a cursor in the top-left corner is reported as Row 1,
        /// Column 1. SetMainframeCursorPos (288) takes the same origin, with TargX as the column
        /// and TargY as the row.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Gets the coordinates of the cursor position in the presentation space. Currently only implemented for IBM mainframes.")]
        [Parameters("None.")]
        [Response("The XML of an Automate collection, with fields \"Row\" and \"Column\" whose values are indexed from 1.")]

        GetMainframeCursorPos = 92,

        /// <summary>
        /// Read side of SetMainframeParentWindowTitle (289). It takes no parameters because it
        /// reads the emulator's own window.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Gets the text of the emulator window title. Currently only implemented for IBM mainframes.")]
        [Parameters("None.")]
        GetMainframeParentWindowTitle = 93,


        /// <summary>
        /// Reports the value as shown in the control. GetMaxSelectedDateTimeValue (96) reports UTC,
        /// so the two replies can differ by the local offset even for the same moment.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the maximum datetime value from a DateTimePicker or Calendar Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<datetime>\" where <datetime> is the date/time from the control, formatted to ISO standard.")]
        GetMaxDateTimeValue = 94,

        /// <summary>
        /// Has Command and Response but no Parameters attribute. It belongs with GetMinNumericValue
        /// (98), GetNumericValue (103) and SetNumericValue (290).
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the maximum numeric value in a Window.")]
        [Response("\"RESULT:<value>\" where <value> is the numeric value in the window")]
        GetMaxNumericValue = 95,

        /// <summary>
        /// The reply is UTC, while GetMaxDateTimeValue and GetDateTimeValue give the value as
        /// displayed, so compare like with like before mixing their results.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the  maximum selected datetime value from a DateTimePicker or Calendar Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<datetime>\" where <datetime> is the UTC time formatted to ISO standard.")]
        GetMaxSelectedDateTimeValue = 96,

        /// <summary>
        /// Minimum counterpart of GetMaxDateTimeValue, with the same as-displayed ISO reply rather
        /// than the UTC form of the Selected variants.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the  minimum datetime value from a DateTimePicker or Calendar Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<datetime>\" where <datetime> is the date/time as displayed in the control, formatted to ISO standard.")]
        GetMinDateTimeValue = 97,

        [Category(CategoryEm.Win32)]
        [Command("Gets the minimum numeric value in a Window.")]
        [Response("\"RESULT:<value>\" where <value> is the numeric value in the window")]
        GetMinNumericValue = 98,

        /// <summary>
        /// UTC reply like GetMaxSelectedDateTimeValue; together the two give the two ends of the
        /// range selected in a calendar.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the  minimum selected datetime value from a DateTimePicker or Calendar Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<datetime>\" where <datetime> is the UTC time formatted to ISO standard.")]
        GetMinSelectedDateTimeValue = 99,

        /// <summary>
        /// 'startx' and 'starty' give the cell, the same pair MsFlexGridGoto (227) uses to move the
        /// current position.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the contents of a cell in an MSFlexGrid.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' and 'starty' to specify the position.")]
        [Examples("getmsflexgridcell classname=MSFlexGridWndClass startx=2 starty=3")]
        GetMsFlexGridCell = 100,

        /// <summary>
        /// method=old switches to the slower way of reading; without it the default way is used.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the entire contents of an MSFlexGrid in collection form.")]
        [Parameters("Those required to uniquely identify the window. Optionally, method=old can be specified to use the old (slower) method of reading.")]
        [Examples("getmsflexgridcontents classname=MSFlexGridWndClass")]
        GetMsFlexGridContents = 101,

        /// <summary>
        /// Row count only; GetMsFlexGridContents gives the rows themselves, and MsFlexGridSetTopRow
        /// and MsFlexGridGetRowOffset take a row in 'starty'.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the number of rows in an MSFlexGrid.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Examples("getmsflexgridrows classname=MSFlexGridWndClass")]
        GetMsFlexGridRows = 102,

        [Category(CategoryEm.Win32)]
        [Command("Gets the Numeric value in a Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<value>\" where <value> is the numeric value in the window")]
        GetNumericValue = 103,

        /// <summary>
        /// Meaningful only for a list view in details mode that needs a scrollbar. A reply of
        /// "RESULT:20" means twenty rows fit per visible page.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the number of listview items visible per 'page' when a listview is in details mode, and requires a scrollbar because there are too many items to fit on one page.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<pagesize>\" where <pagesize> is the number of listview items visible per page.")]
        GetPageCapacity = 104,

        /// <summary>
        /// Takes no parameters and acts on the connected target, so it depends on a connection made
        /// earlier, for example through StartApplication or AttachApplication.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Get the PID of the connected target application")]
        GetPid = 105,

        [Category(CategoryEm.Win32)]
        [Command("Gets the bounds of a window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the window bounds.")]
        GetRelativeElementBounds = 106,

        /// <summary>
        /// Reply counts selected items only. GetItemCount (87) counts every item, and
        /// GetSelectedItems (108) returns the selected ones themselves.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the number of selected items in the Window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<count>\" where <count> is the number of selected items.")]
        GetSelectedItemCount = 107,

        [Category(CategoryEm.Win32)]
        [Command("Gets all selected items from a control, as a collection.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:\" followed by some Automate collection xml, or error message.")]
        GetSelectedItems = 108,

        /// <summary>
        /// Gives the text of one selected item. For several selected items, GetSelectedItems
        /// returns them all as collection XML.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the text from the selected item.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<value>\" where <value> is the text of the selected item.")]
        GetSelectedItemText = 109,

        [Category(CategoryEm.ComActiveX)]
        [Command("Get the entire contents of a status bar")]
        [Parameters("Those required to uniquely identify the window.")]
        [Examples("getlistviewcontents classname=ListView20WndClass")]
        GetStatusBarContents = 110,

        /// <summary>
        /// Reads text drawn to this window inside the rectangle. GetTextCenter, just below, also
        /// covers descendant windows and keeps text whose centre falls in the region, so text
        /// straddling the edge can be included there by its centre.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets any text found within a rectangular area of a given window. This retrieves text drawn to the window by the application.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx','starty','endx' and 'endy' to define the rectangle. ")]
        GetText = 111,

        [Category(CategoryEm.Win32)]
        [Command("Gets any text where the centre of the text can be found within a reigon. This retrieves text drawn to the window or any of its descendants by the application.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx','starty','endx' and 'endy' to define the rectangle. ")]
        GetTextCenter = 112,

        /// <summary>
        /// 'NewText' names the parent node whose children are returned. GetTreenodeSiblingItems
        /// (114) takes only window identifiers and returns the siblings instead.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets all the children of a node from a TreeView control, as a collection.")]
        [Parameters("NewText specifies the text of the node from which the children are retrieved, plus those required to uniquely identify the window.")]
        [Response("\"RESULT:\" followed by some Automate collection xml, or  error message.")]
        GetTreenodeChildItems = 113,

        [Category(CategoryEm.Win32)]
        [Command("Gets all treeview sibling items from a control, as a collection.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:\" followed by some Automate collection xml, or  error message.")]
        GetTreenodeSiblingItems = 114,

        /// <summary>
        /// Returns the identifiers of a window in the Spy format, so its output can be read with
        /// the same parsing as a WINDOW reply from Spy.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Get all the current window identifiers for the given window.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("Identifiers in the same format as from the spy command, or error message")]
        GetWindowIdentifiers = 115,

        /// <summary>
        /// Reads the WindowText. SetText (292) writes it with WM_SETTEXT, so the two act on the
        /// same window property.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the WindowText of the given window.")]
        [Parameters("Those required to uniquely identify the window.")]
        GetWindowText = 116,


        /// <summary>
        /// Hides every top-level window of the application by moving each off screen. HideWindow
        /// (119) moves one window. IsWindowHidden (174) and UnHideWindow (306) read and undo the
        /// hidden state.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Hides all top-level windows belonging to an application, by moving each of them off the screen")]
        [Parameters("Those required to uniquely identify the window.")]
        HideAllWindows = 117,

        /// <summary>
        /// Sends CB_SHOWDROPDOWN, as ShowDropdown (293) does; the two differ only in asking the
        /// combo box to hide or to show the list.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Instructs a Windows Combo Box to hide the dropdown, by sending a CB_SHOWDROPDOWN message.")]
        [Parameters("Those required to uniquely identify the window.")]
        HideDropDown = 118,

        [Category(CategoryEm.Win32)]
        [Command("Hides a window by moving it off the screen")]
        [Parameters("Those required to uniquely identify the window.")]
        HideWindow = 119,

        /// <summary>
        /// First of the Highlighting category, which has one member for each kind of target: AA,
        /// HTML, JAB, region, HighlightSap, terminal field, UIA, Web and window.
        /// </summary>
        [Category(CategoryEm.Highlighting)]
        [Command("Highlights an Active Accessibility element")]
        [Parameters("Those required to uniquely identify the element.")]
        HighlightElement = 120,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights an HTML element")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        HighlightHtmlElement = 121,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights a Java element")]
        [Parameters("Those required to uniquely identify the element.")]
        HighlightJabElement = 122,

        /// <summary>
        /// Takes a window plus a rectangle, so it can mark an area that has no element of its own.
        /// </summary>
        [Category(CategoryEm.Highlighting)]
        [Command("Highlights a region.")]
        [Parameters("The bounds of the region specified by 'StartX' 'StartY' 'EndX' and 'EndY' as well as those required to uniquely identify the window.")]
        HighlightRegion = 123,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights a SAP Gui component.")]
        [Parameters("Those required to uniquely identify the component - i.e. the ID.")]
        HighlightSap = 124,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights a Terminal field.")]
        [Parameters("The terminal field bounding rectangle specified by 'StartX' 'StartY' 'EndX' and 'EndY' as well as those required to uniquely identify the HTML element.")]
        HighlightTerminalField = 125,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights an UI Automation element")]
        [Parameters("Those required to uniquely identify the element.")]
        HighlightUiaElement = 126,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights a Web element")]
        [Parameters("Those required to uniquely identify the element.")]
        HighlightWebElement = 127,

        [Category(CategoryEm.Highlighting)]
        [Command("Highlights a window.")]
        [Parameters("Those required to uniquely identify the window.")]
        HighlightWindow = 128,

        /// <summary>
        /// First of the Html category. HtmlCheckExistsAndDocumentLoaded (130) also checks that the
        /// parent document has loaded, and HtmlDocumentLoaded (134) checks the document alone.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Checks to see whether an HTML element can be identified.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        HtmlCheckExists = 129,

        [Category(CategoryEm.Html)]
        [Command("Checks to see if the HTML element exists and its parent document is loaded")]
        [Parameters("Those required to uniquely identify an element to get to the parent HTML document.")]
        HtmlCheckExistsAndDocumentLoaded = 130,

        /// <summary>
        /// Has no button option. HtmlMouseClickCentre (155) clicks the same centre point but lets
        /// 'newtext' choose left or right.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Clicks the centre of an HTML element")]
        [Parameters("Those parameters required to uniquely identify the HTML element.")]
        HtmlClickCentre = 131,

        /// <summary>
        /// Counts every item. HtmlCountSelectedItems, just below, counts only the selected ones,
        /// and HtmlGetAllItems returns the items as collection XML.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Counts the number of items within an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<value>\" where <value> is the number of items within the HTML element.")]
        HtmlCountItems = 132,

        [Category(CategoryEm.Html)]
        [Command("Counts the number of selected items within an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<value>\" where <value> is the number of selected items within the HTML element.")]
        HtmlCountSelectedItems = 133,

        [Category(CategoryEm.Html)]
        [Command("Checks to see if the HTML document is loaded")]
        [Parameters("Those required to uniquely identify an element to get to the parent HTML document.")]
        HtmlDocumentLoaded = 134,

        /// <summary>
        /// Double-click form of HtmlClickCentre; like it, it takes only element identifiers and no
        /// button choice.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Double clicks the centre of an HTML element")]
        [Parameters("Those parameters required to uniquely identify the HTML element.")]
        HtmlDoubleClickCentre = 135,

        [Category(CategoryEm.Html)]
        [Command("Focuses an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        HtmlFocus = 136,

        [Category(CategoryEm.Html)]
        [Command("Gets all the items in an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml containing all the items of the HTML element.")]
        HtmlGetAllItems = 137,

        /// <summary>
        /// Read side of HtmlSetChecked (158). The reply is "RESULT:True" or "RESULT:False", and
        /// HtmlSetChecked takes the state in 'NewText'.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Sets the check state of an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        HtmlGetChecked = 138,

        /// <summary>
        /// Any element of the page can be used, since the identifiers only lead to the parent
        /// document; HtmlGetDocumentUrlDomain, just below, returns just the domain part of the same
        /// address.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Gets the url for the HTML document")]
        [Parameters("Those required to uniquely identify an element to get to the parent HTML document.")]
        HtmlGetDocumentUrl = 139,

        [Category(CategoryEm.Html)]
        [Command("Gets the domain from the url")]
        [Parameters("Those required to uniquely identify an element to get to the parent HTML document.")]
        HtmlGetDocumentUrlDomain = 140,

        [Category(CategoryEm.Html)]
        [Command("Gets the bounds of an HTML element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element bounds.")]
        HtmlGetElementBounds = 141,

        [Category(CategoryEm.Html)]
        [Command("Gets the screen relative bounds of an HTML element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element screen bounds.")]
        HtmlGetElementScreenBounds = 142,

        /// <summary>
        /// Sits in CategoryEm.Diagnostics, not Html, like HtmlGetOuterHtml, HtmlSnapshot and
        /// HtmlSourceCap, so grouping by Category separates these from the other Html-named
        /// members.
        /// </summary>
        [Category(CategoryEm.Diagnostics)]
        [Command("Gets the inner HTML of an element")]
        [Parameters("None.")]
        [Response("\"RESULT:<html>\" where <html> is the inner HTML of the element")]
        HtmlGetInnerHtml = 143,

        [Category(CategoryEm.Diagnostics)]
        [Command("Gets the outer HTML of an element")]
        [Parameters("None.")]
        [Response("\"RESULT:<html>\" where <html> is the outer HTML of the element")]
        HtmlGetOuterHtml = 144,

        /// <summary>
        /// Parameters reads "None." and the reply is the element path after "RESULT:".
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Gets the path of the HTML element")]
        [Parameters("None.")]
        [Response("\"RESULT:<path>\" where <path> is the path of the HTML element")]
        HtmlGetPath = 145,

        [Category(CategoryEm.Html)]
        [Command("Gets the selected items in an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml containing the selected items of the HTML element.")]
        HtmlGetSelectedItems = 146,

        [Category(CategoryEm.Html)]
        [Command("Gets the text of a selected item in an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<value>\" where <value> is the text of the selected item in the HTML element.")]
        HtmlGetSelectedItemText = 147,

        /// <summary>
        /// Works on a Select element and returns the value of the selected option.
        /// HtmlGetSelectedItemText (147) returns that option's text, which can differ from its
        /// value.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Gets the selected item of a Select element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<value>\" where <value> is the value of the selected item.")]
        HtmlGetSelectedValue = 148,

        /// <summary>
        /// Accepts either the table itself or any element inside it, so identifiers for a single
        /// cell are enough to read the whole table.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Gets the items within an HTML table")]
        [Parameters("Those required to uniquely identify the required HTML table or an element within the table.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collection xml containing the items of the HTML table. The collection contains a single column called 'Item Text'.")]
        HtmlGetTable = 149,

        [Category(CategoryEm.Html)]
        [Command("Gets the value of an HTML element.")]
        [Parameters("Those required to uniquely identify the HTML element.")]
        [Response("\"RESULT:<value>\" where <value> is the value of the html element.")]
        HtmlGetValue = 150,

        [Category(CategoryEm.Html)]
        [Command("Hovers over an HTML element.")]
        [Parameters("Those parameters required to uniquely identify the HTML element.")]
        HtmlHover = 151,

        /// <summary>
        /// Puts script into the document reached through the identified element;
        /// HtmlInvokeJavascriptMethod, just below, calls a method by name there.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Inserts a Javascript method into an HTML Document")]
        [Parameters("The 'FragmentText' parameter containing the JavaScript, as well as those parameters required to uniquely identify the an element to get to the parent HTML Document.")]
        HtmlInsertJavascriptFragment = 152,

        /// <summary>
        /// 'Arguments' is a JSON array. A method with no arguments takes [], and one taking a
        /// number and a string could take [1,"a"].
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Invokes a Javascript method in an HTML Document")]
        [Parameters("The methodname specified by 'MethodName' and the JSON arguments specified by 'Arguments' as well as those parameters required to uniquely identify the an element to get to the parent HTML Document. For a method with no arguments, simply specify [] for the Arguments parameter.")]
        HtmlInvokeJavascriptMethod = 153,

        /// <summary>
        /// 'TargX' and 'TargY' place the click inside the element, and 'newtext' picks the button,
        /// left when absent, the same scheme as AAMouseClick and JabMouseClick.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Clicks the mouse in an HTML element.")]
        [Parameters("Those required to uniquely identify the element, plus 'TargX' and 'TargY', plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'")]
        HtmlMouseClick = 154,

        [Category(CategoryEm.Html)]
        [Command("Clicks the mouse in the centre of an HTML element.")]
        [Parameters("Those required to uniquely identify the element, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        HtmlMouseClickCentre = 155,

        /// <summary>
        /// The URL goes in 'NewText'. The identifiers only need to reach any element of the
        /// document being navigated.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Navigates to a URL")]
        [Parameters("The URL specified by 'NewText' and those required to uniquely identify the HTML element which can be found within the parent document.")]
        HtmlNavigate = 156,

        /// <summary>
        /// Three ways to choose an option: text in 'NewText', place in 'Position', or option value
        /// in 'PropName'. PropName=2 selects the option whose value is "2", while Position=2
        /// selects by place.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Selects an item of a Select element.")]
        [Parameters("The name of the item to select specified by 'NewText' or the position of the item to select as specified by 'Position' or the value of the item to select as specified by 'PropName', as well as those required to uniquely identify the HTML element.")]
        HtmlSelectItem = 157,

        [Category(CategoryEm.Html)]
        [Command("Sets the check state of an HTML element.")]
        [Parameters("The check state specified by 'NewText' and those required to uniquely identify the HTML element.")]
        HtmlSetChecked = 158,

        [Category(CategoryEm.Html)]
        [Command("Sets the value of an HTML element.")]
        [Parameters("The value to set specified by 'NewText' as well as those required to uniquely identify the HTML element.")]
        HtmlSetValue = 159,


        /// <summary>
        /// Each line of the reply is one element as a comma-delimited list, and values that span
        /// lines are quoted. A reader must therefore split rows only on line breaks outside quotes.
        /// </summary>
        [Category(CategoryEm.Diagnostics)]
        [Command("Takes a Snapshot of all the HTML elements.")]
        [Parameters("Usually None, but if you do supply any identifiers then the list will only contain the elements that match.")]
        [Response("\"RESULT:<snapshot>\" where <snapshot> line seperated, comma delimited list of all HTML element attributes. Element attribute values that span multiple lines are contained within quotes.")]
        HtmlSnapshot = 160,

        /// <summary>
        /// Returns the HTML of every document and frame, the same scope GetHtmlSource has for one
        /// document ID.
        /// </summary>
        [Category(CategoryEm.Diagnostics)]
        [Command("Takes a Source Capture of all the HTML documents and frames.")]
        [Parameters("None.")]
        [Response("\"RESULT:<capture>\" where <capture> is the html of all the documents and frames.")]
        HtmlSourceCap = 161,


        /// <summary>
        /// Like the JavaScript members above, it works on the parent document reached through the
        /// identified element. WebUpdateCookie (438) is the Web-category member of the same name.
        /// </summary>
        [Category(CategoryEm.Html)]
        [Command("Update a cookie within a document, to understand how cookies work you can read this: http://www.w3schools.com/js/js_cookies.asp")]
        [Parameters("The cookie, as well as those parameters required to uniquely identify the an element to get to the parent HTML Document.")]
        HtmlUpdateCookie = 162,

        [Category(CategoryEm.Html)]
        [Command("Verifies that the element can be found, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the element, and highlight which if set to \"True\" will highlight the element")]
        HtmlVerify = 163,

        /// <summary>
        /// The item is given by 'Position' or by 'NewText'. SetItemChecked (287) writes the same
        /// state and takes True or False in 'Value'.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets whether an item in a listview or treeview is checked.")]
        [Parameters("The index of the item specified by 'Position' or the item text to search for specified by 'NewText' as well as those parameters required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        IsItemChecked = 164,

        [Category(CategoryEm.Win32)]
        [Command("Gets whether an item in a TreeView is expanded.")]
        [Parameters("The index of the item specified by 'Position' or the item text to search for specified by 'NewText' as well as those parameters required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        IsItemExpanded = 165,

        /// <summary>
        /// Covers TreeView and ListView only. IsItemSelected, just below, also covers ListBox.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets whether an item in a TreeView or ListView is focused.")]
        [Parameters("The index of the item specified by 'Position' or the item text to search for specified by 'NewText' as well as those parameters required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        IsItemFocused = 166,

        [Category(CategoryEm.Win32)]
        [Command("Gets whether an item in a ListBox TreeView or ListView is selected.")]
        [Parameters("The index of the item specified by 'Position' or the item text to search for specified by 'NewText' as well as those parameters required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        IsItemSelected = 167,

        /// <summary>
        /// 'Value' holds the menu path here, as for IsMenuItemEnabled and SelectMenuItem (278),
        /// rather than the usual 'NewText'.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Determines whether a menu item is checked.")]
        [Parameters("The path to the item of interest specified by 'Value' and those required to uniquely identify the window.")]
        IsMenuItemChecked = 168,

        [Category(CategoryEm.Win32)]
        [Command("Determines whether a menu item is enabled.")]
        [Parameters("The path to the item of interest specified by 'Value' and those required to uniquely identify the window.")]
        IsMenuItemEnabled = 169,

        /// <summary>
        /// Same 1-based 'Position' as ClickToolbarButton; this and the next two members read three
        /// separate states of the same button.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Reads the 'checked' state of a toolbar button")]
        [Parameters("The 1-based index (specified by 'Position') of the button of interest and those required to uniquely identify the window.")]
        IsToolbarButtonChecked = 170,
        [Category(CategoryEm.Win32)]
        [Command("Reads the 'enabled' state of a toolbar button")]
        [Parameters("The 1-based index (specified by 'Position') of the button of interest and those required to uniquely identify the window.")]
        IsToolbarButtonEnabled = 171,

        [Category(CategoryEm.Win32)]
        [Command("Reads the 'pressed' state of a toolbar button")]
        [Parameters("The 1-based index (specified by 'Position') of the button of interest and those required to uniquely identify the window.")]
        IsToolbarButtonPressed = 172,

        [Category(CategoryEm.Win32)]
        [Command("Indicates whether a window is the active window - the window which receives user input.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        IsWindowActive = 173,

        /// <summary>
        /// Reports the hidden state set by HideWindow or HideAllWindows until UnHideWindow (306)
        /// restores the window.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Determines whether a window has previously been hidden, and has not yet been restored")]
        [Parameters("Those required to uniquely identify the window.")]
        IsWindowHidden = 174,

        /// <summary>
        /// First of the Java category. The action to perform is named in 'Action' rather than in
        /// 'NewText'.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Performs an action against a JAVA element")]
        [Parameters("The action specified by 'Action' and those required to uniquely identify the element.")]
        JabAction = 175,

        [Category(CategoryEm.Java)]
        [Command("Checks that a Java element can be identified.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        JabCheckExists = 176,

        /// <summary>
        /// Parameters is "None." because it clears every current selection. JabSelectAllItems (201)
        /// is the opposite operation on a parent element.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Deselects all currently selected Java elements.")]
        [Parameters("None.")]
        JabClearSelection = 177,

        [Category(CategoryEm.Java)]
        [Command("Collapses a treenode Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabCollapseTreeNode = 178,

        /// <summary>
        /// Takes 'NewText' for a name or 'Position' for an index, the same choice JabSelectItem
        /// (203) offers.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Ensures that a item within a scrollable container Java element is visible.")]
        [Parameters("Either the name of the item specified by 'NewText' or the index of the item specified by 'Position' as well as those required to uniquely identify the element.")]
        JabEnsureItemVisible = 179,

        [Category(CategoryEm.Java)]
        [Command("Expands a treenode Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabExpandTreeNode = 180,

        [Category(CategoryEm.Java)]
        [Command("Focuses a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabFocus = 181,

        /// <summary>
        /// Accepts Table, ComboBox, ListView or Menu elements and replies with collection XML.
        /// JabGetSelectedItemCount (190) counts the selected ones.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Gets all items from a Java Table ComboBox ListView or Menu element.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml containing the items of the Java element.")]
        JabGetAllItems = 182,

        [Category(CategoryEm.Java)]
        [Command("Gets whether a Java element is checked.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        JabGetChecked = 183,

        [Category(CategoryEm.Java)]
        [Command("Gets the bounds of a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element bounds.")]
        JabGetElementBounds = 184,

        [Category(CategoryEm.Java)]
        [Command("Gets the screen relative bounds of a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element screen bounds.")]
        JabGetElementScreenBounds = 185,

        /// <summary>
        /// Lists ComboBox, ListView and Menu elements; Table, which JabGetAllItems accepts, is not
        /// named here.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Gets the number of items in the ComboBox ListView or Menu element.")]
        [Parameters("Those required to uniquely identify the window.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml containing the items of the Java element.")]
        JabGetItemCount = 186,

        /// <summary>
        /// With JabGetMinNumericValue and JabGetNumericValue it gives the range and current value
        /// of a numeric Java element, matching the Win32 trio GetMaxNumericValue,
        /// GetMinNumericValue and GetNumericValue.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Gets the maximum numeric value of a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the maximum numeric value of the Java element.")]
        JabGetMaxNumericValue = 187,

        [Category(CategoryEm.Java)]
        [Command("Gets the minimum numeric value of a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the minimum numeric value of the Java element.")]
        JabGetMinNumericValue = 188,

        [Category(CategoryEm.Java)]
        [Command("Gets the numeric value of a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the numeric value of the Java element.")]
        JabGetNumericValue = 189,

        [Category(CategoryEm.Java)]
        [Command("Gets the number of selected items within a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the number of items selected.")]
        JabGetSelectedItemCount = 190,

        /// <summary>
        /// Returns only the selected text. JabGetText (192) returns all the text and JabGetValue
        /// (193) the element's value, so the three can differ on the same element.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Gets the selected text from the Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<text>\" where <text> is the selected text of the Java element.")]
        JabGetSelectedText = 191,

        [Category(CategoryEm.Java)]
        [Command("Gets all the text in a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<text>\" where <text> is the text of the Java element.")]
        JabGetText = 192,

        [Category(CategoryEm.Java)]
        [Command("Gets the text of a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the value of the Java element.")]
        JabGetValue = 193,

        /// <summary>
        /// Paired with JabShowDropdown (209); both accept Menu or ComboBox elements.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Hides the dropdown menu of a Menu or ComboBox Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabHideDropdown = 194,

        /// <summary>
        /// Answers True for either a checked or an expanded element, so on its own the reply does
        /// not say which of the two it saw.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Gets whether the Java element is checked or expanded.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        JabIsExpanded = 195,

        [Category(CategoryEm.Java)]
        [Command("Determines whether a Java element is focused.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        JabIsFocused = 196,

        [Category(CategoryEm.Java)]
        [Command("Gets whether the Java element is selected.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:True\" or \"RESULT:False\"")]
        JabIsSelected = 197,

        /// <summary>
        /// Same 'TargX', 'TargY' and 'newtext' scheme as AAMouseClick; JabMouseClickCentre, just
        /// below, drops the coordinates for the centre.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Clicks the mouse in a Java element.")]
        [Parameters("Those required to uniquely identify the element, plus 'TargX' and 'TargY', plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        JabMouseClick = 198,

        [Category(CategoryEm.Java)]
        [Command("Clicks the mouse in the centre of a Java element.")]
        [Parameters("Those required to uniquely identify the element, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        JabMouseClickCentre = 199,

        [Category(CategoryEm.Java)]
        [Command("Scrolls to the minimim end of a Java ScrollBar element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabScrollToMinimum = 200,

        /// <summary>
        /// Selects every child of the identified parent; JabClearSelection (177) undoes it and
        /// takes no identifiers.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Selects all Java elements within a parent Java element")]
        [Parameters("Those required to uniquely identify the element.")]
        JabSelectAllItems = 201,

        [Category(CategoryEm.Java)]
        [Command("Selects all the text in a Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabSelectAllText = 202,

        [Category(CategoryEm.Java)]
        [Command("Selects an Item within a Java element")]
        [Parameters("Either the name of the item specified by 'NewText' or the index of the item specified by 'Position' as well as those required to uniquely identify the element.")]
        JabSelectItem = 203,

        [Category(CategoryEm.Java)]
        [Command("Selects a tab within a Java Tab control")]
        [Parameters("Those required to uniquely identify the element.")]
        JabSelectTab = 204,

        /// <summary>
        /// 'Position' and 'Length' mark the range, so Position=2 with Length=3 selects three
        /// characters starting at position 2. JabSelectAllText (202) selects everything instead.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Selects the text in a Java element.")]
        [Parameters("The part of the text to select specified by 'Position' and 'Length' and those required to uniquely identify the element.")]
        JabSelectText = 205,

        [Category(CategoryEm.Java)]
        [Command("Sets the check state of a Java element.")]
        [Parameters("The check state specified by 'NewText' and those required to uniquely identify the window.")]
        JabSetChecked = 206,

        /// <summary>
        /// Java counterpart of SetPasswordText (291). The value in 'newtext' is not plain text, and
        /// the Command text says the plain password must not stay in memory.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Sets the text of a Java password element, and ensures the plain text password does not remain in memory.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' \r\n         to specify the obfuscated password for the Control.")]
        JabSetPasswordText = 207,

        [Category(CategoryEm.Java)]
        [Command("Sets the text of a Java element")]
        [Parameters("The value specified by 'NewText' and those required to uniquely identify the element.")]
        JabSetText = 208,

        [Category(CategoryEm.Java)]
        [Command("Shows the dropdown menu of a Menu or ComboBox Java element.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabShowDropdown = 209,

        /// <summary>
        /// Expands a collapsed node and collapses an expanded one. JabExpandTreeNode and
        /// JabCollapseTreeNode force one direction whatever the current state.
        /// </summary>
        [Category(CategoryEm.Java)]
        [Command("Toggles a treenode Java element i.e if its expanded then collapse it, if its collapsed then expand it.")]
        [Parameters("Those required to uniquely identify the element.")]
        JabToggleTreeNode = 210,

        [Category(CategoryEm.Java)]
        [Command("Verifies that the element can be found, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the element, and highlight which if set to \"True\" will highlight the element")]
        JabVerify = 211,

        /// <summary>
        /// Carries a Category but no Command, Parameters or Response, so nothing in this enum
        /// records its inputs or reply.
        /// </summary>
        [Category(CategoryEm.Web)]
        LaunchBrowserApplication = 212,

        [Category(CategoryEm.Terminal)]
        [Command("Launch a terminal emulator")]
        LaunchMainframe = 213,

        [Category(CategoryEm.Terminal)]
        [Command("Sends keypresses to the active mainframe")]
        [Parameters("'newtext' to specify the characters to type 'special' characters can be specified using control codes.\r\n    * For Terminal applications - the text is processed directly by the terminal emulator. Codes such as @E for Enter are common. Full documentation to be located. ")]
        MainframeSendKeys = 214,

        [Category(CategoryEm.ComActiveX)]
        [Command("Marshal the interface to an IHTMLDocument returned by the gethtmldocuments query.")]
        [Parameters("newtext should contain an ID from a list returned by gethtmldocuments")]
        [Examples("marshalhtmldocument newtext=0C432330")]
        MarshalHtmlDocument = 215,

        /// <summary>
        /// Same rectangle and 'imagevalue' as ContainsImage (47); RegionCheckExists uses
        /// 'imagevalue' too when its location method is by image.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Matches an image in the specified region.")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty','endx' and 'endy' to define the rectangle, 'imagevalue' with the image to match against and potentially those parameters which define a list element or grid cell.")]
        MatchImage = 216,

        /// <summary>
        /// With MinimiseWindow (218) and RestoreWindow (250) it changes window state; all three
        /// take only window identifiers.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Maximises a window")]
        [Parameters("Those required to uniquely identify the window.")]
        MaximiseWindow = 217,

        [Category(CategoryEm.Win32)]
        [Command("Minimise a window")]
        [Parameters("Those required to uniquely identify the window.")]
        MinimiseWindow = 218,

        /// <summary>
        /// Moves the real pointer before clicking, unlike ClickWindow. 'newtext' accepts left or
        /// right, and a null value means left.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("Moves the mouse pointer to a position in the given Window, and clicks using mouse_event (user32.dll). ")]
        [Parameters("Those required to uniquely identify the window, plus 'targx' and 'targy' to specify the position, plus 'newtext' which accepts a value from [left, right] (a null value defaults to left).")]
        MouseClick = 219,

        /// <summary>
        /// Has no Parameters attribute: the coordinate parameters are ignored and the click lands
        /// at the centre of the window's bounds, while 'newtext' still picks the button.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("As for MouseClick, but the coordinate parameters are ignored; instead the centre of the window's bounds. The 'newtext' parameter detailing the mouse button name is still valid.")]
        MouseClickCentre = 220,

        /// <summary>
        /// Same 'Position' input as ClickTab (39), but it clicks with the mouse. SelectTab's
        /// Command text suggests clicking when its message-based selection does not complete.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Clicks a tab within an TabControl Window using the mouse")]
        [Parameters("The index of the tab specified by 'Position' and those required to uniquely identify the window.")]
        MouseClickTab = 221,

        [Category(CategoryEm.Mouse)]
        [Command("Moves the mouse pointer to a position in the given Window, and double clicks using mouse_event (user32.dll). ")]
        [Parameters("Those required to uniquely identify the window, plus 'targx' and 'targy' to specify the position, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        MouseDoubleClick = 222,

        [Category(CategoryEm.Mouse)]
        [Command("As for MouseDoubleClick, but the coordinate parameters are ignored; instead the centre of the window's bounds. The 'newtext' parameter detailing the mouse button name is still valid.")]
        MouseDoubleClickCentre = 223,

        /// <summary>
        /// Only moves the pointer to 'targx','targy' in the window, with no click, so it can be
        /// followed by a separate click member.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("Moves the mouse pointer to a position in the given Window.")]
        [Parameters("Those required to uniquely identify the window, plus 'targx' and 'targy' to specify the position.")]
        MoveMouse = 224,

        /// <summary>
        /// 'TargX' and 'TargY' give the new position. ResizeWindow (249) uses 'TargWidth' and
        /// 'TargHeight' for size, so moving and resizing are separate requests.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Moves a window.")]
        [Parameters("The x and y coordinates specified by 'TargX' and 'TargY' as well as those required to uniquely identify the window.")]
        MoveWindow = 225,

        /// <summary>
        /// 'starty' names the row, and the reply is its pixel offset from the top of the grid.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Get the offset, in pixels, from the top of the grid to the top of a particular row in an MSFlexGrid.")]
        [Parameters("Those required to uniquely identify the window, plus 'starty' to specify the row.")]
        [Examples("msflexgridgetrowoffset classname=MSFlexGridWndClass starty=3")]
        MsFlexGridGetRowOffset = 226,

        /// <summary>
        /// Either coordinate may be -1 to leave it unchanged. For a grid in Full Row Select mode,
        /// startx=-1 with starty=3 moves only to row 3.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Move the current position to the specified location in an MSFlexGrid.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' and 'starty' to specify the position.Set the row/col parameters to -1 to avoid setting them - in particular, for a grid in 'Full Row Select' mode you may need to avoid setting the x value")]
        [Examples("msflexgridgoto classname=MSFlexGridWndClass startx=2 starty=3")]
        MsFlexGridGoto = 227,

        /// <summary>
        /// The end boundary is non-inclusive. In the example, startx=2 starty=3 endx=3 endy=4
        /// covers just one cell, column 2 of row 3. Any coordinate set to -1 is skipped.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Select a region in an MSFlexGrid.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' and 'starty' to specify the position, and 'endx' and 'endy' to specify the non-inclusive other boundary of the region.Any of the row/column parameters may be set to -1 to skip setting that value - in particular, for a grid in 'Full Row Select' mode you may need to avoid setting the two x values.")]
        [Examples("msflexgridselect classname=MSFlexGridWndClass startx=2 starty=3 endx=3 endy=4")]
        MsFlexGridSelect = 228,

        /// <summary>
        /// Scrolls so the row in 'starty' is at the top. MsFlexGridGetRowOffset (226) reports where
        /// a given row sits.
        /// </summary>
        [Category(CategoryEm.ComActiveX)]
        [Command("Set the top row in an MSFlexGrid.")]
        [Parameters("Those required to uniquely identify the window, plus 'starty' to specify the row.")]
        [Examples("msflexgridsettoprow classname=MSFlexGridWndClass starty=3")]
        MsFlexGridSetTopRow = 229,


        /// <summary>
        /// Works only with a ListBox and adds to the current selection. SelectItem (277) replaces
        /// the selection.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("As for SelectItem, but for use with multiple selection controls. Only currently works with a ListBox.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' containing the text to match.")]
        MultiSelectItem = 230,

        [Category(CategoryEm.DotNet)]
        [Command("Clicks a .NET LinkLabel Control by firing LinkClicked Event.")]
        [Parameters("Those required to uniquely identify the window")]
        NetClickLinkLabel = 231,

        /// <summary>
        /// Sends BM_CLICK to the button itself. PushButton, just below, sends WM_COMMAND to the
        /// parent window instead.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Presses a Windows Button using the BM_CLICK message.")]
        [Parameters("Those required to uniquely identify the window.")]
        PressButton = 232,

        [Category(CategoryEm.Win32)]
        [Command("Pushes a Windows Button by sending the WM_COMMAND message to the parent window")]
        [Parameters("Those required to uniquely identify the window.")]
        PushButton = 233,


        /// <summary>
        /// Has no Command attribute. Leaving out 'startx' returns the whole window. SpyBitmap (295)
        /// is described as an interactive version of this member.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Parameters("Those required to uniquely identify the window, plus optionally 'startx','starty','endx' and 'endy' to define the rectangle. If no 'startx' parameter is given, a bitmap covering the whole window is returned.")]
        ReadBitmap = 234,

        /// <summary>
        /// 'colour' and 'backgroundcolour' are alternatives. colour=FF0000 reads red text, while
        /// backgroundcolour=auto detects the background and treats every other colour as text. At
        /// most one of multiline=true or singleline=true may be added.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Reads text from within a rectangular area Of a given window Using character matching.")]
        [Parameters("Either a) Those required To uniquely identify the window, plus 'startx','starty','endx' and 'endy' to define a rectangle; or b) ImageFilePath specifying the full path of an image stored on disk. The font information is specified by the 'font', 'colour' and 'backgroundcolour' parameters, where font must identify a pre-defined font (or blank to use the default \"System\" font). The 'colour' is the colour of text to read, specified as hex RGB, e.g. 000000 for black (the default) or FF0000 for red. Instead of (but not as well as!) 'colour', 'backgroundcolour' can be specified - again, this can be a colour, and any colour not matching will be considered to be text. It can also be 'auto' in which case the background colour will be automatically detected. Optionally one of multiline=true to invoke the multiline method, or singleline=true to invoke the single-line method may be used.")]
        ReadText = 235,

        [Category(CategoryEm.Win32)]
        [Command("Reads text from multiple elements defined in a grid using character matching")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty', 'endx' and 'endy' to define rectangle. Also, 'gridschema' to provide the layout of the grid from which to read the text")]
        ReadTextGrid = 236,

        /// <summary>
        /// 'listdirection' takes TopDown, BottomUp, LeftToRight or RightToLeft. 'firstelement' and
        /// 'lastelement' limit the range read, and 'padding' sets the gap between elements.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Reads text from multiple elements defined in a list using character matching")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty', 'endx' and 'endy' to define rectangle. Optionally, 'listdirection' to specify a direction for the list ('TopDown', 'BottomUp', 'LeftToRight' or 'RightToLeft'), 'padding' to define the padding between elements, and 'firstelement' and 'lastelement' to define the list range")]
        ReadTextMultiElement = 237,

        /// <summary>
        /// 'Scale' defaults to 4. ReadTextOCRPlus, just below, shares these Parameters word for
        /// word. Its name spells OCR in capitals, and Enum.Parse is case sensitive by default, so
        /// "ReadTextOcrPlus" does not parse.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Reads text from within a rectangular area of a given window using OCR.")]
        [Parameters("Either a) Those required to uniquely identify the window, plus 'startx','starty','endx' and 'endy' to define a rectangle; or b) ImageFilePath specifying the full path of an image stored on disk. Also Scale (default 4) is the amount to scale the image by before passing to OCR. Also DiagsPath, if specified, is a directoy to which diagnostics files (e.g. intermediate images) will be written.")]
        ReadTextOcr = 238,

        [Category(CategoryEm.Win32)]
        [Command("Reads text from within a rectangular area of a given window using OCR++.")]
        [Parameters("Either a) Those required to uniquely identify the window, plus 'startx','starty','endx' and 'endy' to define a rectangle; or b) ImageFilePath specifying the full path of an image stored on disk. Also Scale (default 4) is the amount to scale the image by before passing to OCR. Also DiagsPath, if specified, is a directoy to which diagnostics files (e.g. intermediate images) will be written.")]
        ReadTextOCRPlus = 239,

        /// <summary>
        /// 'locationmethod' chooses how the region is found. The 'imagesearcharea',
        /// 'imagesearchpadding' and 'imagevalue' parameters apply only when the region is located
        /// by its image.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks if the specified region exists.")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty','endx' and 'endy' to define the rectangle, 'locationmethod' to determine how the region is identified and the image search parameters ('imagesearcharea', 'imagesearchpadding' and 'imagevalue') that will be used if the region is located using its image.")]
        RegionCheckExists = 240,

        [Category(CategoryEm.Win32)]
        [Command("Finishes a drag and drop by dropping at the centre of a region.")]
        [Parameters("Those required to uniquely identify the window, plus 'StartX', 'StartY', 'EndX' and 'EndY' to define the region bounds.")]
        RegionDropOnto = 241,

        /// <summary>
        /// Beyond the rectangle, list regions take 'listdirection', 'padding' and 'elementnumber',
        /// and grid regions take 'gridschema', 'columnnumber' and 'rownumber'.
        /// RegionGetElementScreenBounds gives the same bounds relative to the screen.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Gets the bounds of a region relative to its window.")]
        [Parameters("Those required to uniquely identify the window plus region bounds: startx, starty, endx, endy. Optionally 'listdirection', 'padding' and 'elementnumber' for list regions and 'gridschema', 'columnnumber' and 'rownumber' for grid regions.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element bounds of the region")]
        RegionGetElementBounds = 242,

        [Category(CategoryEm.Win32)]
        [Command("Gets the bounds of a region relative to the screen.")]
        [Parameters("Those required to uniquely identify the window plus region bounds: startx, starty, endx, endy. Optionally 'listdirection', 'padding' and 'elementnumber' for list regions and 'gridschema', 'columnnumber' and 'rownumber' for grid regions.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the screen bounds of the region")]
        RegionGetElementScreenBounds = 243,

        /// <summary>
        /// 'targx' and 'targy' are relative to the region, not to the window.
        /// RegionMouseClickCentre, just below, uses the centre of the region instead.
        /// </summary>
        [Category(CategoryEm.Mouse)]
        [Command("Clicks the mouse in a region.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' 'starty', 'endx', 'endy' to specify the region and 'targx', 'targy' to specify the relative location of the mouse click, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        RegionMouseClick = 244,

        [Category(CategoryEm.Mouse)]
        [Command("Clicks the mouse in the centre of a region.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' 'starty', 'endx', 'endy' to specify the region, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'")]
        RegionMouseClickCentre = 245,

        /// <summary>
        /// Clicks the parent window at the region's centre, whereas RegionMouseClickCentre (245) is
        /// a mouse click in the region itself.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Clicks the parent window of the region in the centre of the region.")]
        [Parameters("Those required to uniquely identify the window, plus 'startx' 'starty', 'endx', 'endy' to specify the region.")]
        RegionParentClickCentre = 246,

        [Category(CategoryEm.Win32)]
        [Command("Starts a drag and drop by dragging from the centre of a region.")]
        [Parameters("Those required to uniquely identify the window, plus 'StartX', 'StartY', 'EndX' and 'EndY' to define the region bounds.")]
        RegionStartDrag = 247,

        [Category(CategoryEm.Win32)]
        [Command("Verifies that the element can be found, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the window plus 'startx' 'starty', 'endx', 'endy' to specify the region and 'highlight' set to true to highlight the region")]
        RegionVerify = 248,

        [Category(CategoryEm.Win32)]
        [Command("Resizes a window.")]
        [Parameters("The width and height specified by 'TargWidth' and 'TargHeight' as well as those required to uniquely identify the window.")]
        ResizeWindow = 249,

        [Category(CategoryEm.Win32)]
        [Command("Restores a window")]
        [Parameters("Those required to uniquely identify the window.")]
        RestoreWindow = 250,

        /// <summary>
        /// Only a macro name is accepted in NewText; a full file path is not supported.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Runs the named macro defined in the target emulator environment. Currently only implemented for Attachmate mainframes.")]
        [Parameters("NewText. The name of the macro to be run, only. Full file paths are not supported.")]
        RunMainframeMacro = 251,

        /// <summary>
        /// First of CategoryEm.SAP. It takes no parameters, so it can run before any component ID
        /// is known.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Check for SAP connectivity")]
        [Parameters("None")]
        SapCheck = 252,

        [Category(CategoryEm.SAP)]
        [Command("Check for existence of a SAP component")]
        [Parameters("ID of the component")]
        SapCheckExists = 253,

        /// <summary>
        /// Three readers of whole controls follow: this one for grid views, SapGetAllListItems for
        /// combo boxes and SapGetAllTableItems for table controls. Each is given just the component
        /// ID.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Get all items from a SAP grid view component")]
        [Parameters("ID of the component")]
        SapGetAllGridItems = 254,

        [Category(CategoryEm.SAP)]
        [Command("Get all items from a SAP combo box")]
        [Parameters("ID of the component")]
        SapGetAllListItems = 255,

        [Category(CategoryEm.SAP)]
        [Command("Get all items from a SAP table control")]
        [Parameters("ID of the component")]
        SapGetAllTableItems = 256,

        [Category(CategoryEm.SAP)]
        [Command("Select a date range in a SAP Calendar control")]
        [Parameters("ID of the component")]
        SapGetDateRange = 257,

        [Category(CategoryEm.SAP)]
        [Command("Gets the bounds of a SAP element.")]
        [Parameters("Those required to uniquely identify the SAP element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the element bounds.")]
        SapGetElementBounds = 258,

        [Category(CategoryEm.SAP)]
        [Command("Gets the screen relative bounds of a SAP element.")]
        [Parameters("Those required to uniquely identify the SAP element.")]
        [Response("\"RESULT:<xml>\" where <xml> is the collections xml representing the windows screen bounds.")]
        SapGetElementScreenBounds = 259,

        /// <summary>
        /// Returns the key of the node whose text is in 'newtext'; the component ID picks the tree.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Get a SAP tree node key, given its text")]
        [Parameters("ID of the component, newtext is the text of the node.")]
        SapGetNodeKeyByText = 260,

        /// <summary>
        /// 'Arguments' is comma-separated, with '\c' for a literal comma and '\\' for a backslash.
        /// '#' marks an integer and '!' a boolean. So #3,x\cy,!True gives three arguments: integer
        /// 3, string "x,y" and boolean true. retproc=colcount returns the item count of a
        /// GuiCollection.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Get a property of a SAP Gui component")]
        [Parameters("ID of the component, and PropName is the name of the property. Optionally, retproc specifies additional processing on the returned value, which is otherwise just returned as a string. If 'colcount' is specified, it is assumed to be a GuiCollection, and the count of the items is returned. Optionally, targetprop specifies the name of a property of the identified component, on which the action will actually be performed. Optionally, Arguments is any arguments required to access the property, as a comma-separated list.The arguments are given as a comma-separated list. There must be the correct number of arguments. A comma can be escaped with a backslash followed by a c, and a backslash by two backslashes. Preceding an entry with # means it will be intepreted as an integer, and with a ! means a boolean. Anything else is a string")]
        SapGetProperty = 261,

        /// <summary>
        /// Same argument syntax, 'retproc' and 'targetprop' options as SapGetProperty, but
        /// 'MethodName' names a method to call instead of a property to read.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Invoke a method of a SAP Gui component")]
        [Parameters("ID of the component, MethodName is the name of the method.Optionally, retproc specifies additional processing on the returned value, which is otherwise just returned as a string. If 'colcount' is specified, it is assumed to be a GuiCollection, and the count of the items is returned. Optionally, targetprop specifies the name of a property of the identified component, on which the action will actually be performed. Optionally, Arguments is any arguments required to invoke the method, as a comma-separated list.The arguments are given as a comma-separated list. There must be the correct number of arguments. A comma can be escaped with a backslash followed by a c, and a backslash by two backslashes. Preceding an entry with # means it will be intepreted as an integer, and with a ! means a boolean. Anything else is a string")]
        SapInvokeMethod = 262,

        [Category(CategoryEm.SAP)]
        [Command("Get all SAP GUI components")]
        [Parameters("None")]
        SapListAll = 263,

        /// <summary>
        /// Same 'TargX', 'TargY' and 'newtext' button scheme as the other MouseClick members; the
        /// element is given by its component identifiers.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Clicks the mouse in a SAP element.")]
        [Parameters("Those required to uniquely identify the element, plus 'TargX' and 'TargY', plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        SapMouseClick = 264,

        [Category(CategoryEm.SAP)]
        [Command("Clicks the mouse in the centre of a SAP element.")]
        [Parameters("Those required to uniquely identify the element, plus optionally (defaulting to left) 'newtext' which specifies the button, 'left' or 'right'.")]
        SapMouseClickCentre = 265,

        [Category(CategoryEm.SAP)]
        [Command("Select a date range in a SAP Calendar control")]
        [Parameters("ID of the component")]
        SapSelectDateRange = 266,

        /// <summary>
        /// Name spells SAP in capitals while its neighbours use Sap. Enum.Parse is case sensitive
        /// by default, so "SapSelectItem" would not parse to this member.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Select an item in a SAP control")]
        [Parameters("ID of the component and Either the name of the item specified by 'NewText' or the index of the item specified by 'Position'")]
        SAPSelectItem = 267,

        /// <summary>
        /// The menu path goes in 'Value', as for SelectMenuItem (278), not in 'NewText'.
        /// </summary>
        [Category(CategoryEm.SAP)]
        [Command("Select a menu item within a SAP menubar control")]
        [Parameters("ID of the component and the menu path of the item specified by 'Value'")]
        SapSelectMenuItem = 268,

        [Category(CategoryEm.SAP)]
        [Command("Select a Tab within a SAP tabstrip control")]
        [Parameters("ID of the component and Either the name of the item specified by 'NewText' or the index of the item specified by 'Position'")]
        SapSelectTab = 269,

        [Category(CategoryEm.SAP)]
        [Command("Set a property of a SAP Gui component")]
        [Parameters("ID of the component, PropName is the name of the property. Arguments is any arguments required to access the property, including the value to set.Optionally, targetprop specifies the name of a property of the identified component, on which the action will actually be performed. The arguments are given as a comma-separated list. There must be the correct number of arguments. A comma can be escaped with a backslash followed by a c, and a backslash by two backslashes. Preceding an entry with # means it will be intepreted as an integer, with a @ means it will be intepreted as date and turned into a SAP format date, and with a ! means a boolean. Anything else is a string")]
        SapSetProperty = 270,


        /// <summary>
        /// The amount goes in 'NumericValue', the same parameter SetNumericValue (290) uses for its
        /// value.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Scrolls a Window by a specified amount.")]
        [Parameters("The numeric value specified by 'NumericValue' and those required to uniquely identify the window.")]
        ScrollByAmount = 271,

        /// <summary>
        /// Described as EnsureItemVisible on the highest index; ScrollListviewToTop, just below,
        /// uses the lowest index and has no Parameters attribute.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Scrolls a listview to the end, by using the EnsureItemVisible command on the highest available index.")]
        [Parameters("Those required to uniquely identify the window.")]
        ScrollListviewToBottom = 272,

        [Category(CategoryEm.Win32)]
        [Command("Scrolls a listview to the top, by using the EnsureListviewItemVisible command on the lowest available index.\r\nThis is safe to use even if there are no items in the listview")]
        ScrollListviewToTop = 273,

        /// <summary>
        /// With ScrollToMinimum (275) it moves a scrollable window to either end; both take only
        /// window identifiers.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Scrolls to the maximum value of a scrollable window.")]
        [Parameters("Those required to uniquely identify the window.")]
        ScrollToMaximum = 274,

        [Category(CategoryEm.Win32)]
        [Command("Scrolls to the minimum value of a scrollable window.")]
        [Parameters("Those required to uniquely identify the window.")]
        ScrollToMinimum = 275,

        /// <summary>
        /// Each row of the returned collection is one match, with Row and Column counting from 1,
        /// so two matches in the terminal give two rows.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Search the whole terminal for some text.")]
        [Parameters("* NewText is the text to search for. ")]
        [Response("The XML of an Automate collection, with fields \"Row\" and \"Column\" whose values are indexed from 1. Each row contains information about a found instance of the text.")]
        SearchTerminal = 276,

        /// <summary>
        /// The window class must be ComboBox, Listbox or SysListView32. The message sent follows
        /// the class (CB_SELECTSTRING, LB_SELECTSTRING or LVM_FINDSTRING), so a custom class gets
        /// none of them.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Selects an item in a Windows ComboBox, ListBox or List View that matches the given text. This uses the CB_SELECTSTRING, LB_SELECTSTRING or LVM_FINDSTRING messages respectively. The window must be a standard window class, with the classname identified as either \"ComboBox\", \"Listbox\" or \"SysListView32.\"")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' containing the text to match.")]
        SelectItem = 277,

        /// <summary>
        /// 'Value' holds the menu path, the same input IsMenuItemChecked and IsMenuItemEnabled
        /// take, so those can check an item before it is selected.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Selects a menu item within a window.")]
        [Parameters("The path to the item of interest specified by 'Value' and those required to uniquely identify the window.")]
        SelectMenuItem = 278,

        /// <summary>
        /// 'index' counts from 0, so index=0 is the first tab. TCM_SETCURSEL does not notify the
        /// parent, so ClickTab (39) or MouseClickTab (221) may be needed for the change to take
        /// full effect.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Selects a particular tab in a Windows Tab Control, using the TCM_SETCURSEL message.\r\nNOTE: Not very useful currently. TCM_SETCURSEL will cause the tab to be selected, but it does not notify the parent, so the action of changing tab may not be completed in full. The parent needs a WM_NOTIFY message, but we can't send it cross-application. Suggest clicking if possible for now.")]
        [Parameters("Those required to uniquely identify the window, plus 'index' containing the index of the tab to select, 0-n.")]
        SelectTab = 279,

        /// <summary>
        /// '{', '}', '&lt;' and '&gt;' are control characters, so to type a&lt;b send a{&lt;}b. A
        /// prefix '&lt;' or '&gt;' turns the next key into only a key-down or only a key-up, so
        /// &lt;{SHIFT}x&gt;{SHIFT} holds Shift while x is pressed.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Sends key 'events' to the active application, which is not necessarily the target application. Note that unlike TypeText, this is not targetted to a particular window, so the keys are processed by whatever has focus.\r\nThis differs from SendKeys in that it uses a lower level method of sending the keys, and therefore is more likely to work with some applications. A specific example of this is a Citrix client, which will not respond to SendKeys but will work with SendKeyEvents.")]
        [Parameters("'newtext' to specify the key events to send. 'interval' to specify the pause between characters. The syntax for newtext is as follows:\r\n\r\n* All normal characters, e.g. \"A\", \"9\", just get sent as that key. A key down followed by a key up is sent.\r\n* Special keys are enclosed in {brackets}. This allows things such as {HOME} and {ALT} to be sent.\r\n* The < and > characters are used to modify the NEXT key to be just a key down or key up respectively.\r\n* Since \"{\", \"}\", \"<\" and \">\" are special characters, they must be sent as follows: {{} {}, {<} and {>} \r\n* The following special keys are available: CTRL, LCTRL, RCTRL, SHIFT, ALT, LALT, RALT, TAB, RETURN/ENTER, ESC/ESCAPE, HOME, UP, DOWN, LEFT, RIGHT, DEL, INS, END, PGUP, PGDN, F1-F12\r\n* Any key name listed at https://msdn.microsoft.com/en-us/library/system.windows.forms.keys%28v=vs.110%29.aspx can also be used.")]
        [Examples("\"hello{RETURN}\" - sends HELLO and presses return\r\n\"<{CTRL}A>{CTRL}\" - presses the ctrl key down, then presses A, then releases the ctrl key\r\n\"<{ALT}AB>{ALT}\" - presses the alt key down, then presses A, then B, then releases the alt key - i.e. does Alt-A, Alt-B\r\n\"<{ALT}A>{ALT}B\" - presses the alt key down, then presses A, then releases the alt key and pressed B - i.e. does Alt-A, B\r\n\"<{CTRL}<{SHIFT}{ESCAPE}>{SHIFT}>{CTRL}\" - presses ctrl and shift, then escape, then lets go of ctrl and shift")]
        SendKeyEvents = 280,

        /// <summary>
        /// Goes to whatever has focus, not to a target window, and waits until the keys have been
        /// processed. TypeText (303) posts WM_CHAR to one given window instead.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sends keypresses to the active application, which is not necessarily the target application. Note that unlike TypeText, this is not targetted to a particular window, so the keys are processed by whatever has focus. Also, this query does not return until the target application has actually processed the keypresses.")]
        [Parameters("'newtext' to specify the characters to type; 'interval' to define a pause in between each character. Depending on the type of target application, 'special' characters can be specified using control codes.\r\n\r\n* For Windows applications - the text is passed directly to the .NET Framework SendKeys class, using the SendWait method. Please see [http://msdn.microsoft.com/library/default.asp?url=/library/en-us/cpref/html/frlrfsystemwindowsformssendkeysclasstopic.asp here] for details of the available codes.")]
        SendKeys = 281,

        /// <summary>
        /// Write side of GetChecked (69); the state goes in 'NewText'.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets the check state of a Window.")]
        [Parameters("The check state specified by 'NewText' and those required to uniquely identify the window.")]
        SetChecked = 282,


        /// <summary>
        /// Takes ISO format in 'newtext', the format GetDateTimeValue replies with, so a read value
        /// can be written back directly.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets a date and time value from a DateTimePicker or Calendar Window.")]
        [Parameters("The ISO formatted date/time specified by 'newtext' and those required to uniquely identify the window.")]
        SetDateTimeValue = 283,

        [Category(CategoryEm.DotNet)]
        [Command("Set the value of a property on a .NET control")]
        [Parameters("Those required to uniquely identify the window, plus 'propname' identifying the property name and 'newtext' containing the value")]
        [Examples("setdotnetcontrolproperty x=12 y=32 propname=Checked newtext=True")]
        SetDotNetControlProperty = 284,

        /// <summary>
        /// Accepts any parseable date and time, looser than SetDateTimeValue's ISO-only input.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets a date and time value in a DTPicker COM object.")]
        [Parameters("A parseable date/time specified by 'newtext' and those required to uniquely identify the window.")]
        SetDTPickerDateTime = 285,

        /// <summary>
        /// FieldText is taken for compatibility but ignored, as in GetField. The text written goes
        /// in NewText within the StartX to EndY bounds.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Sets the contents of a field.")]
        [Parameters("StartX, StartY, EndX, EndY define the bounds of the field. FieldType is the type. FieldText is accepted as a parameter, for compatibility, but ignored. NewText is the text to set.")]
        SetField = 286,


        /// <summary>
        /// The item is chosen by 'Position' or 'NewText', and the True or False state goes in
        /// 'Value', so 'NewText' here is never the state.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets an item in a listview or treeview to checked.")]
        [Parameters("The index of the item specified by 'Position' or the item text to search for specified by 'NewText' as well as the value of 'True' or 'False' specified by 'Value' additonally the parameters required to uniquely identify the window.")]
        SetItemChecked = 287,

        /// <summary>
        /// TargX=1 with TargY=1 moves the cursor to the top-left position, since TargX is the
        /// column and TargY the row, both counting from 1.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Sets the coordinates of the cursor position in the presentation space. Currently only implemented for IBM mainframes.")]
        [Parameters("TargX, TargY. The new cursor position, corresponding to column and row (respectively), indexed from 1.")]
        SetMainframeCursorPos = 288,

        [Category(CategoryEm.Terminal)]
        [Command("Sets the text of the emulator window title. Currently only implemented for IBM mainframes.")]
        [Parameters("NewText. The new text to set in the window title.")]
        SetMainframeParentWindowTitle = 289,

        /// <summary>
        /// The number goes in 'NumericValue'. GetNumericValue (103) replies with the current value
        /// as "RESULT:&lt;value&gt;".
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets the Numeric value in a Window.")]
        [Parameters("The numeric value specified by 'NumericValue' and those required to uniquely identify the window.")]
        SetNumericValue = 290,


        /// <summary>
        /// Win32 counterpart of JabSetPasswordText (207). It works on TextBoxes, and per its
        /// Command text the password is not loaded as plain text into managed memory.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets the password in a given Control. This works on Win32 TextBoxes and it ensures that the password is not loaded as plaintext into managed memory.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' to specify the obfuscated password for the Control.")]
        SetPasswordText = 291,

        /// <summary>
        /// Writes through WM_SETTEXT, the direct opposite of GetWindowText (116).
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Sets the text for a given Control. This operates on Windows Controls, e.g. Edit Controls. The text is set by sending a WM_SETTEXT message.")]
        [Parameters("Those required to uniquely identify the window, plus 'newtext' to specify the new text for the Control.")]
        SetText = 292,

        [Category(CategoryEm.Win32)]
        [Command("Instructs a Windows Combo Box to show the dropdown, by sending a CB_SHOWDROPDOWN message.")]
        [Parameters("Those required to uniquely identify the window.")]
        ShowDropdown = 293,

        /// <summary>
        /// No TYPE name contains a colon, so the text before the first ':' gives the type and the
        /// rest holds identifiers or data. The one reply with no colon, CANCEL, means cancellation.
        /// A '+' before an identifier marks it as a default.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Starts the relevant spying user interface, allowing the user to select an element from the target application. ")]
        [Response("Depending on what type of selection is made by the user, and also the type of application in use, various responses are possible.\r\n\r\nA successful selection is usually (see below for exceptions) of the form TYPE:idenfiers, where TYPE is one of:\r\n* WINDOW\r\n* WINDOWRECT\r\n* TERMINALFIELD\r\n* AAELEMENT\r\n* HTMLELEMENT\r\n* JAB\r\n* SAP\r\nIn all the above cases, the idenfitiers are supplied in the same form that they would be used when identifying the element. Identifiers can be preceded by a '+' to suggest that they should be used by default.\r\n\r\nThe following responses are also possible:\r\n* BITMAP:data - a bitmap selection, with data being the base64-encoded bitmap data\r\n* Cancellation - CANCEL\r\n* Error - ERROR:message")]
        Spy = 294,

        /// <summary>
        /// Replies only with BITMAP:data, CANCEL or an error, a subset of Spy's replies.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("Starts a bitmap spying operation. Works like an interactive version of 'readbitmap'")]
        [Response("The following responses are possible:\r\n* BITMAP:data - a bitmap selection, with data being the base64-encoded bitmap data\r\n* Cancellation - CANCEL\r\n* Error - error message")]
        SpyBitmap = 295,

        /// <summary>
        /// 'hook' defaults to True here but to False for AttachApplication. 'options' takes a
        /// comma-separated list. For a Java application the path is normally "java -jar" plus the
        /// JAR path, with jab set to true.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Launches the target application.")]
        [Parameters("path - the path to the executable, and any command-line parameters. Optionally, hook - True(default) or False to determine whether to hook the target, and optionally jab - True or False(default) to determine whether to use Java Access Bridge or not. \r\nStarting a java application is normally done by giving \"java -jar <path to JAR file>\" as the path, and obviously the jab parameter should be set to true. Also optionally, 'options' as a comma-separated list of additional (application type specific options) to set. ")]
        [Examples("startapplication path=\"c:\\program files\\internet explorer\\iexplore.exe http://www.google.com\" hook=false")]
        StartApplication = 296,

        /// <summary>
        /// 'Path' names a session file. CtxMouseClick (48) and CtxSendKeys (49) then act on the
        /// session.
        /// </summary>
        [Category(CategoryEm.Citrix)]
        [Command("Starts the citrix session")]
        [Parameters("Path the path to the session file (.ica)")]
        StartCitrixSession = 297,

        /// <summary>
        /// Shares StartApplication's example and most of its Parameters text but lists no 'options'
        /// parameter.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Launches the target application.")]
        [Parameters("path - the path to the executable, and any command-line parameters. Optionally, hook - True(default) or False to determine whether to hook the target, and optionally jab - True or False(default) to determine whether to use Java Access Bridge or not. \r\nStarting a java application is normally done by giving \"java -jar <path to JAR file>\" as the path, and obviously the jab parameter should be set to true. ")]
        [Examples("startapplication path=\"c:\\program files\\internet explorer\\iexplore.exe http://www.google.com\" hook=false")]
        StartIExploreOnVista = 298,

        /// <summary>
        /// Marked [Obsolete] like EndSession (60), so naming this member raises warning CS0612
        /// while its value 299 stays in use.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Starts the session.")]
        [Parameters("Options (optional), SessionFile, SessionID, TerminalType and ATMVariant.")]
        [Obsolete]
        StartSession = 299,

        /// <summary>
        /// Verify member for terminal sessions; 'highlight' set to "True" highlights, as for the
        /// other Verify members.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Verifies that we are connected to the terminal, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the element, and highlight which if set to \"True\" will highlight the element")]
        TerminalVerify = 300,

        /// <summary>
        /// Stops the emulator that LaunchMainframe started. DetachMainframe (55) leaves an attached
        /// emulator running.
        /// </summary>
        [Category(CategoryEm.Terminal)]
        [Command("Terminate the terminal emulator")]
        TerminateMainframe = 301,

        [Category(CategoryEm.Win32)]
        [Command("Toggles the node of a treenode Window.")]
        [Parameters("The name of the node to Toggle specified by 'NewText' and those required to uniquely identify the window.")]
        ToggleTreeNode = 302,

        /// <summary>
        /// Posts WM_CHAR to the given window, so unlike SendKeys it does not depend on focus.
        /// TypeTextAlt, just below, does the same with Alt held. Neither has a Parameters
        /// attribute.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Types characters to the given window. Characters are posted to the Window via the WM_CHAR Windows Message.")]
        TypeText = 303,

        [Category(CategoryEm.Win32)]
        [Command("Types characters to the given window, with the Alt key held down. Characters are posted to the Window via the WM_CHAR Windows Message.")]
        TypeTextAlt = 304,


        /// <summary>
        /// Its Parameters text speaks of a window, while UIA members such as UIASetValue speak of
        /// an element; 'highlight' works as for the other Verify members.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Verifies that the element can be found and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the window, and highlight which if set to \"True\" will highlight the window")]
        UiaVerify = 305,

        [Category(CategoryEm.Win32)]
        [Command("Unhides a window which has previously been hidden")]
        [Parameters("Those required to uniquely identify the window.")]
        UnHideWindow = 306,

        /// <summary>
        /// 'colour' is optional here, unlike ContainsColour (46), so the check can be for a single
        /// colour of any value.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Checks if the specified region contains a single colour.")]
        [Parameters("Those required to uniquely identify the host window, plus 'startx','starty','endx' and 'endy' to define the rectangle, optionally 'colour' with the colour to match against and potentially those parameters which define a list element or grid cell.")]
        UniformColour = 307,

        [Category(CategoryEm.Win32)]
        [Command("Verifies that the element can be found, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the window, and highlight which if set to \"True\" will highlight the window")]
        Verify = 308,


        /// <summary>
        /// Reads the image at ImageFilePath and compares the result with the text in ReferenceFile,
        /// using the same Font, Colour and line-mode options as ReadText.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Verifies a character matching sample stored in an image file by reading the image and comparing the output of the character matching engine with a value stored in a text file.")]
        [Parameters("ImageFilePath, specifying the full path of an image stored on disk; ReferenceFile, specifying the full path of a text file stored on disk; Font, specifying the name of the font; Colour, specifying the colour of text to read as hex RGB, e.g. 000000 for black (the default) or FF0000 for red. Optionally one of Multiline=true to invoke the multiline method, or SingleLine=true to invoke the single-line method may be used.")]
        VerifyFontRecSample = 309,

        /// <summary>
        /// The timeout is in milliseconds, so timeout=5000 waits at most five seconds. RESULT:0
        /// means the time ran out. With two conditions, RESULT:2 means the second one became true
        /// first.
        /// </summary>
        [Category(CategoryEm.General)]
        [Command("The wait command allows a number of queries and expected results to be specified and will block until one of the conditions is true, or a timeout occurs, whichever is the sooner.\r\nThe syntax is as follows:\r\n\r\nwait timeout=5000 {query 1}=<result 1> ...[{query n}=<result n>]\r\n\r\nThe timeout is a value in milliseconds.")]
        [Parameters("timeout is used to specify the timeout time in milliseconds.")]
        [Response("The expected response will be RESULT:X where X is a value from 0-n (0 representing timeout, or 1-n represeting one of the possible wait conditions being met). An error message response is also possible.")]
        Wait = 310,

        /// <summary>
        /// 'Timeout' is in milliseconds, like Wait and unlike AASendKeys' 'interval' in seconds.
        /// </summary>
        [Category(CategoryEm.Win32)]
        [Command("Waits until the application is in an 'input idle' state - i.e. its message queue is empty.")]
        [Parameters("Just 'Timeout' to set the timeout time in milliseconds.")]
        WaitForInputIdle = 311,

        /// <summary>
        /// The reply is the entire raw HTML rather than a "RESULT:" value, to be parsed elsewhere
        /// into a document model.
        /// </summary>
        [Category(CategoryEm.Web)]
        [Command("Takes a Snapshot of all the Web elements to create the Application Navigator tree\r\n              for Chromium browsers")]
        [Parameters("None")]
        [Response("The entire raw Html so that it can be parsed in ChromiumHTMLDocument")]
        WebSnapshot = 312,

        [Category(CategoryEm.Web)]
        [Command("Verifies that the element can be found, and optionally highlights the element")]
        [Parameters("Those required to uniquely identify the element, and highlight which if set to \"True\" will highlight the element")]
        WebVerify = 313,

        /// <summary>
        /// 'includeinvisible' defaults to False. With False, an invisible AA or JAB element and all
        /// its descendants are left out of the snapshot.
        /// </summary>
        [Category(CategoryEm.Diagnostics)]
        [Command("Takes a snapshot of all the Windows elements and their contained AA elements and, if JAB is enabled, JAB elements.")]
        [Parameters("includeinvisible: True to include invisible AA/JAB elements; False to ignore them and their descendants. Default is False.")]
        [Response("\"RESULT:<snapshot>\" where <snapshot> is a multi-line description of all the elements found.")]
        WindowsSnapshot = 314,

        /// <summary>
        /// The mostly alphabetical order of 0 to 314 ends here. Launch and Press carry no
        /// attributes at all, so any lookup of Category or Command text on them finds nothing.
        /// </summary>
        Launch = 315,
        Press = 316,

        /// <summary>
        /// Has Category and CommandId but no Command text. Its CommandId string is the member name
        /// unchanged.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [CommandId("UIAClickCentre")]
        UIAClickCentre = 317,

        /// <summary>
        /// Selects a tab item within its parent TabControl. UIASelectTab (357) works from the Tab
        /// control and takes the tab's Name or Index.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Selects the UIA Tab Item within the parent TabControl.")]
        [Parameters("Those required to uniquely identify the element.")]
        [CommandId("UIASelectTabItem")]
        UIASelectTabItem = 318,

        /// <summary>
        /// Carries no attribute and sits between UIA members, though it is not UIA-prefixed.
        /// </summary>
        Terminate = 319,

        /// <summary>
        /// Starts a run of UIA members carrying only CommandId. In this run each CommandId string
        /// repeats the member name exactly, so nameof gives the same text as the attribute.
        /// </summary>
        [CommandId("UIAAddToSelection")]
        UIAAddToSelection = 320,

        [CommandId("UIAButtonPress")]
        UIAButtonPress = 321,

        /// <summary>
        /// Combo-box form. UIAExpandCollapse (328), UIATableExpandCollapse (365) and
        /// UIATreeExpandCollapse (383) are the general, table and tree forms.
        /// </summary>
        [CommandId("UIAComboExpandCollapse")]
        UIAComboExpandCollapse = 322,

        [CommandId("UIAComboGetAllItems")]
        UIAComboGetAllItems = 323,

        [CommandId("UIAComboGetItemCount")]
        UIAComboGetItemCount = 324,

        [CommandId("UIAComboSelect")]
        UIAComboSelect = 325,

        /// <summary>
        /// Paired with UIADrop (327) as the two steps of a drag and drop, in the same split as Drag
        /// and Drop in the Win32 range.
        /// </summary>
        [CommandId("UIADrag")]
        UIADrag = 326,

        [CommandId("UIADrop")]
        UIADrop = 327,

        [CommandId("UIAExpandCollapse")]
        UIAExpandCollapse = 328,

        [CommandId("UIAFocus")]
        UIAFocus = 329,

        [CommandId("UIAGetAllItems")]
        UIAGetAllItems = 330,

        /// <summary>
        /// Has Category, Command and Parameters as well as CommandId, unlike most of its UIA
        /// neighbours.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Returns the text value of all tab items in a UIA Tab control.")]
        [Parameters("Those required to uniquely identify the element.")]
        [CommandId("UIAGetAllTabsText")]
        UIAGetAllTabsText = 331,

        /// <summary>
        /// Screen-relative bounds. UIAGetRelativeElementBounds (339) is the relative form.
        /// </summary>
        [CommandId("UIAGetElementScreenBounds")]
        UIAGetElementScreenBounds = 332,

        [CommandId("UIAGetExpanded")]
        UIAGetExpanded = 333,

        [CommandId("UIAGetIsFocused")]
        UIAGetIsFocused = 334,

        /// <summary>
        /// Fully described, with Category, Command and Parameters, while UIAGetExpanded and
        /// UIAGetIsFocused before it have only a CommandId.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Checks to see if the UI Automation element is selected.")]
        [Parameters("Those required to uniquely identify the element.")]
        [CommandId("UIAGetIsItemSelected")]
        UIAGetIsItemSelected = 335,

        [CommandId("UIAGetItemCount")]
        UIAGetItemCount = 336,

        [CommandId("UIAGetName")]
        UIAGetName = 337,

        /// <summary>
        /// Read side of UIARadioSetChecked (351).
        /// </summary>
        [CommandId("UIAGetRadioCheckedState")]
        UIAGetRadioCheckedState = 338,

        [CommandId("UIAGetRelativeElementBounds")]
        UIAGetRelativeElementBounds = 339,

        [CommandId("UIAGetSelectedItems")]
        UIAGetSelectedItems = 340,

        /// <summary>
        /// Returns the text of the selected item of a list. UIAGetSelectedText, just below, returns
        /// the selected text inside an element.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Gets the selected item in a list of UI Automation elements")]
        [Parameters("Those required to uniquely identify the element")]
        [Response("\"RESULT:<value>\" where <value> is the text of the selected item of the element.")]
        [CommandId("UIAGetSelectedItemText")]
        UIAGetSelectedItemText = 341,

        [Category(CategoryEm.UIAutomation)]
        [Command("Gets the selected text in the element")]
        [Parameters("Those required to uniquely identify the element")]
        [Response("\"RESULT:<value>\" where <value> is the selected text of the element.")]
        [CommandId("UIAGetSelectedText")]
        UIAGetSelectedText = 342,

        /// <summary>
        /// Read side of UIASetToggleState (359). UIAToggle (381) flips the state without a target
        /// value.
        /// </summary>
        [CommandId("UIAGetToggleState")]
        UIAGetToggleState = 343,

        /// <summary>
        /// Read side of UIASetValue (360); the reply is "RESULT:" followed by the value.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Gets the value of the UI Automation element.")]
        [Parameters("Those required to uniquely identify the element.")]
        [Response("\"RESULT:<value>\" where <value> is the value of the element.")]
        [CommandId("UIAGetValue")]
        UIAGetValue = 344,

        /// <summary>
        /// List-specific selection members follow: UIAListRemoveFromSelection (346) and
        /// UIAListSelect (347). UIAAddToSelection (320) and UIARemoveFromSelection (352) are the
        /// general forms.
        /// </summary>
        [CommandId("UIAListAddToSelection")]
        UIAListAddToSelection = 345,

        [CommandId("UIAListRemoveFromSelection")]
        UIAListRemoveFromSelection = 346,

        [CommandId("UIAListSelect")]
        UIAListSelect = 347,

        [CommandId("UIAMenuItemPress")]
        UIAMenuItemPress = 348,

        [CommandId("UIAMouseClick")]
        UIAMouseClick = 349,

        /// <summary>
        /// Has Category, Command and CommandId but no Parameters attribute.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Presses an element")]
        [CommandId("UIAPress")]
        UIAPress = 350,

        [CommandId("UIARadioSetChecked")]
        UIARadioSetChecked = 351,

        [CommandId("UIARemoveFromSelection")]
        UIARemoveFromSelection = 352,

        /// <summary>
        /// Horizontal scrolling. UIAScrollVertical (355) is the vertical one, and UIAScrollIntoView
        /// (354) scrolls to an element.
        /// </summary>
        [CommandId("UIAScrollHorizontal")]
        UIAScrollHorizontal = 353,

        [CommandId("UIAScrollIntoView")]
        UIAScrollIntoView = 354,

        [CommandId("UIAScrollVertical")]
        UIAScrollVertical = 355,

        [CommandId("UIASelect")]
        UIASelect = 356,

        /// <summary>
        /// The tab is given by Name or Index; UIASelectTabItem (318) selects a tab item by
        /// identifying it directly.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Selects the specified Tab within a UIA Tab Control.")]
        [Parameters("Those required to uniquely identify the element, \r\n    plus the Name or Index of the tab to be selected.")]
        [CommandId("UIASelectTab")]
        UIASelectTab = 357,

        [CommandId("UIASendKeys")]
        UIASendKeys = 358,

        [CommandId("UIASetToggleState")]
        UIASetToggleState = 359,

        /// <summary>
        /// 'NewText' carries the value, the same slot SetText and HtmlSetValue use.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Sets the value of the UI Automation element.")]
        [Parameters("Those required to uniquely identify the element, plus 'NewText'")]
        [CommandId("UIASetValue")]
        UIASetValue = 360,

        /// <summary>
        /// Starts the UIATable members, 361 to 380, each carrying only a CommandId that matches its
        /// name.
        /// </summary>
        [CommandId("UIATableAddRowToSelection")]
        UIATableAddRowToSelection = 361,

        [CommandId("UIATableClearSelection")]
        UIATableClearSelection = 362,

        /// <summary>
        /// Column count, paired with UIATableRowCount (373) for the table's dimensions.
        /// </summary>
        [CommandId("UIATableColumnCount")]
        UIATableColumnCount = 363,

        [CommandId("UIATableCountComboboxItems")]
        UIATableCountComboboxItems = 364,

        [CommandId("UIATableExpandCollapse")]
        UIATableExpandCollapse = 365,

        [CommandId("UIATableExpanded")]
        UIATableExpanded = 366,

        [CommandId("UIATableGetAllComboboxItems")]
        UIATableGetAllComboboxItems = 367,

        [CommandId("UIATableGetSelectedComboboxItem")]
        UIATableGetSelectedComboboxItem = 368,

        [CommandId("UIATableGetSelectedRows")]
        UIATableGetSelectedRows = 369,

        /// <summary>
        /// Read side of UIATableSetCellText (379); UIATableToggleCell (380) and
        /// UIATableReadToggleState (371) are the toggle pair.
        /// </summary>
        [CommandId("UIATableReadCellText")]
        UIATableReadCellText = 370,

        [CommandId("UIATableReadToggleState")]
        UIATableReadToggleState = 371,

        [CommandId("UIATableRemoveRowFromSelection")]
        UIATableRemoveRowFromSelection = 372,

        [CommandId("UIATableRowCount")]
        UIATableRowCount = 373,

        [CommandId("UIATableRows")]
        UIATableRows = 374,

        [CommandId("UIATableScrollIntoView")]
        UIATableScrollIntoView = 375,

        [CommandId("UIATableSelectComboboxItem")]
        UIATableSelectComboboxItem = 376,

        [CommandId("UIATableSelectedColumnNumber")]
        UIATableSelectedColumnNumber = 377,

        [CommandId("UIATableSelectedRowNumber")]
        UIATableSelectedRowNumber = 378,

        [CommandId("UIATableSetCellText")]
        UIATableSetCellText = 379,

        [CommandId("UIATableToggleCell")]
        UIATableToggleCell = 380,

        [CommandId("UIAToggle")]
        UIAToggle = 381,

        /// <summary>
        /// 'IDName' identifies the item to add, the same parameter UIATreeRemoveFromSelection and
        /// UIATreeSelect use.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Adds the given item to the tree's selected items.")]
        [Parameters("Those required to uniquely identify the element, plus 'IDName' identifying the item to add")]
        [CommandId("UIATreeAddToSelection")]
        UIATreeAddToSelection = 382,

        [Category(CategoryEm.UIAutomation)]
        [Command("Expands or collapses the UI Automation element.")]
        [Parameters("Those required to uniquely identify the element")]
        [CommandId("UIATreeExpandCollapse")]
        UIATreeExpandCollapse = 383,

        /// <summary>
        /// Read side of UIATreeExpandCollapse, which has no target state and just changes the
        /// state.
        /// </summary>
        [Category(CategoryEm.UIAutomation)]
        [Command("Gets whether the element is expanded or not.")]
        [Parameters("Those required to uniquely identify the element")]
        [CommandId("UIATreeIsExpanded")]
        UIATreeIsExpanded = 384,

        [Category(CategoryEm.UIAutomation)]
        [Command("Removes the given item from the tree's selected items.")]
        [Parameters("Those required to uniquely identify the element, plus 'IDName' identifying the item to remove")]
        [CommandId("UIATreeRemoveFromSelection")]
        UIATreeRemoveFromSelection = 385,

        [Category(CategoryEm.UIAutomation)]
        [Command("Selects an item in a tree.")]
        [Parameters("Those required to uniquely identify the element, plus 'IDName' identifying the item to select")]
        [CommandId("UIATreeSelect")]
        UIATreeSelect = 386,

        /// <summary>
        /// Starts the Web run, 387 to 448, each with only a CommandId. Most match the member name,
        /// but WebGetHtmlSource, WebGetDocumentUrlDomain and WebGetDocumentUrl differ from theirs
        /// in letter case.
        /// </summary>
        [CommandId("WebAddToListSelection")]
        WebAddToListSelection = 387,

        [CommandId("WebCheckExists")]
        WebCheckExists = 388,

        [CommandId("WebCheckParentDocumentLoaded")]
        WebCheckParentDocumentLoaded = 389,

        [CommandId("WebCheckRadio")]
        WebCheckRadio = 390,

        [CommandId("WebClick")]
        WebClick = 391,

        [CommandId("WebCountListItems")]
        WebCountListItems = 392,

        [CommandId("WebDoubleClick")]
        WebDoubleClick = 393,

        [CommandId("WebFocus")]
        WebFocus = 394,

        [CommandId("WebGetAttribute")]
        WebGetAttribute = 395,

        [CommandId("WebGetBounds")]
        WebGetBounds = 396,

        [CommandId("WebGetCheckState")]
        WebGetCheckState = 397,

        [CommandId("WebGetFormValues")]
        WebGetFormValues = 398,

        [CommandId("WebGetHtml")]
        WebGetHtml = 399,

        /// <summary>
        /// The CommandId spells HTML in capitals while the member says Html. An ordinal string
        /// comparison of the name against the CommandId fails, so the two cannot stand in for each
        /// other.
        /// </summary>
        [CommandId("WebGetHTMLSource")]
        WebGetHtmlSource = 400,

        [CommandId("WebGetId")]
        WebGetId = 401,

        [CommandId("WebGetIsSelected")]
        WebGetIsSelected = 402,

        [CommandId("WebGetIsOnScreen")]
        WebGetIsOnScreen = 403,

        [CommandId("WebGetIsVisible")]
        WebGetIsVisible = 404,

        [CommandId("WebGetItems")]
        WebGetItems = 405,

        [CommandId("WebGetLabel")]
        WebGetLabel = 406,

        [CommandId("WebGetLinkAddress")]
        WebGetLinkAddress = 407,

        /// <summary>
        /// Listed before WebGetMaxValue (409), whose value is one higher; the two give a Web
        /// element's range.
        /// </summary>
        [CommandId("WebGetMinValue")]
        WebGetMinValue = 408,

        [CommandId("WebGetMaxValue")]
        WebGetMaxValue = 409,

        [CommandId("WebGetPageUrl")]
        WebGetPageUrl = 410,

        [CommandId("WebGetPath")]
        WebGetPath = 411,

        [CommandId("WebGetSelectedItemCount")]
        WebGetSelectedItemCount = 412,

        [CommandId("WebGetSelectedItems")]
        WebGetSelectedItems = 413,

        [CommandId("WebGetSelectedItemsText")]
        WebGetSelectedItemsText = 414,

        [CommandId("WebGetSelectedItemText")]
        WebGetSelectedItemText = 415,

        [CommandId("WebGetSelectedText")]
        WebGetSelectedText = 416,

        [CommandId("WebGetText")]
        WebGetText = 417,

        [CommandId("WebGetValue")]
        WebGetValue = 418,

        [CommandId("WebHover")]
        WebHover = 419,

        /// <summary>
        /// Separate from WebHover (419); both carry only a CommandId, so nothing here tells their
        /// behaviour apart.
        /// </summary>
        [CommandId("WebHoverMouseOnElement")]
        WebHoverMouseOnElement = 420,

        /// <summary>
        /// Paired with WebInvokeJavascript, just below. WebInsertJavascriptFragment (445) and
        /// WebInvokeJavascriptFunction (446) are a second pair with parallel names.
        /// </summary>
        [CommandId("WebInjectJavascript")]
        WebInjectJavascript = 421,

        [CommandId("WebInvokeJavascript")]
        WebInvokeJavascript = 422,

        [CommandId("WebNavigate")]
        WebNavigate = 423,

        [CommandId("WebRemoveFromListSelection")]
        WebRemoveFromListSelection = 424,

        [CommandId("WebScrollTo")]
        WebScrollTo = 425,

        [CommandId("WebSelect")]
        WebSelect = 426,

        [CommandId("WebSelectListItem")]
        WebSelectListItem = 427,

        [CommandId("WebSelectTextRange")]
        WebSelectTextRange = 428,

        [CommandId("WebSendKeys")]
        WebSendKeys = 429,

        [CommandId("WebSetAttribute")]
        WebSetAttribute = 430,

        [CommandId("WebSetCheckState")]
        WebSetCheckState = 431,

        [CommandId("WebSetValue")]
        WebSetValue = 432,

        [CommandId("WebSubmit")]
        WebSubmit = 433,

        /// <summary>
        /// With WebGetRowCount (437) gives a table's dimensions. WebGetTableItem and
        /// WebGetTableItems read its cells.
        /// </summary>
        [CommandId("WebGetColumnCount")]
        WebGetColumnCount = 434,

        [CommandId("WebGetTableItem")]
        WebGetTableItem = 435,

        [CommandId("WebGetTableItems")]
        WebGetTableItems = 436,

        [CommandId("WebGetRowCount")]
        WebGetRowCount = 437,

        /// <summary>
        /// Web-category member with the same role in its name as HtmlUpdateCookie (162).
        /// </summary>
        [CommandId("WebUpdateCookie")]
        WebUpdateCookie = 438,

        [CommandId("WebCheckValue")]
        WebCheckValue = 439,

        [CommandId("WebCloseApplication")]
        WebCloseApplication = 440,

        [CommandId("WebDetachApplication")]
        WebDetachApplication = 441,

        /// <summary>
        /// Its CommandId spells URL in capitals while the member says Url, so it differs from the
        /// name in letter case.
        /// </summary>
        [CommandId("WebGetDocumentURLDomain")]
        WebGetDocumentUrlDomain = 442,

        /// <summary>
        /// Same letter-case difference as WebGetDocumentUrlDomain: CommandId "WebGetDocumentURL"
        /// against member name WebGetDocumentUrl.
        /// </summary>
        [CommandId("WebGetDocumentURL")]
        WebGetDocumentUrl = 443,

        /// <summary>
        /// Here the member name itself spells HTML in capitals, so the CommandId matches it, unlike
        /// WebGetHtmlSource.
        /// </summary>
        [CommandId("WebGetHTMLSnapshot")]
        WebGetHTMLSnapshot = 444,

        [CommandId("WebInsertJavascriptFragment")]
        WebInsertJavascriptFragment = 445,

        [CommandId("WebInvokeJavascriptFunction")]
        WebInvokeJavascriptFunction = 446,

        /// <summary>
        /// Web-prefixed; IsConnected (449), the first of the unattributed members, has a similar
        /// name but a separate value.
        /// </summary>
        [CommandId("WebIsConnected")]
        WebIsConnected = 447,

        [CommandId("WebNavigateApplication")]
        WebNavigateApplication = 448,

        /// <summary>
        /// Starts the last run, 449 to 459, with no attributes at all, so none of these has
        /// Category, Command or CommandId text.
        /// </summary>
        IsConnected = 449,
        GetWindowIdentifier = 450,
        ReadCurrentValue = 451,
        /// <summary>
        /// Separate from GetActiveAccessibilityIdentifiers (64); the two names differ, and so do
        /// their values.
        /// </summary>
        GetAAIdentifier = 452,
        SetFocus = 453,
        Select = 454,
        GetUIAIdentifier = 455,
        /// <summary>
        /// Spells OCR in capitals like ReadTextOCRPlus, while ReadTextOcr does not; case-sensitive
        /// parsing keeps these names apart.
        /// </summary>
        ListReadTextOCR = 456,
        /// <summary>
        /// Differs from GetHtmlIdentifiers (81) in case and in the plural, so each name parses only
        /// to its own member.
        /// </summary>
        GetHTMLIdentifier = 457,
        WebInjectForClick = 458,
        /// <summary>
        /// Highest value and last member, with no trailing comma. A new member needs a comma added
        /// here and a value not yet used, such as 460.
        /// </summary>
        WebInjectForSelection = 459
    }
}
