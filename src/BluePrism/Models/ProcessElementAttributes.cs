/*
 * Attribute types that each carry one value, either a category or a text string, for tagging
 * members with a category, command, parameter, response, example text or command id.
 */
using System;

namespace BluePrismCnv.Business.BluePrism.Models;

public class CategoryAttribute(CategoryEm category) : Attribute
{
    public CategoryEm Type { get; } = category;
}

public class CommandAttribute(string narrative) : Attribute
{
    public string Narrative { get; } = narrative;
}

public class ParametersAttribute(string narrative) : Attribute
{
    public string Narrative { get; } = narrative;
}

public class ResponseAttribute(string narrative) : Attribute
{
    public string Narrative { get; } = narrative;
}

public class ExamplesAttribute(string narrative) : Attribute
{
    /// <summary>
    /// On storage, every occurrence of one specific character in the narrative is replaced by
    /// another.
    /// </summary>
    public string Narrative { get; } = narrative.Replace('蓿', '蔺');
}

public class CommandIdAttribute(string id) : Attribute
{
    public string Id { get; } = id;
}
