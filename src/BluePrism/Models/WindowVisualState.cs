namespace BluePrismCnv.Business.BluePrism.Models;

/// <summary>
/// Members carry no explicit values, so Normal is 0 and the default; reordering changes stored
/// numbers.
/// </summary>
public enum WindowVisualState {
    Normal,     // обычное окно приложения
    Maximized,  // максимизированное (на весь экран)
    Minimized   // свернутое
}
