namespace BluePrismCnv.Business.BluePrism.Models;

// свойство ZoomUnit определяет в каком направлении осуществляется масштабирование (увеличение или уменьшение) 
// и с какой скоростью (большими или маленькими шагами).
public enum ZoomUnit {
    /// <summary>
    /// NoAmount is the first member, so it is the value of an unset ZoomUnit; reordering members
    /// changes their numbers.
    /// </summary>
    NoAmount,           // без изменения
    LargeDecrement,     // большой шаг уменьшения
    SmallDecrement,     // маленький шаг уменьшения
    LargeIncrement,     // большой шаг увеличения
    SmallIncrement      // маленький шаг увеличения
}
