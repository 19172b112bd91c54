/*
 * Holds one choice branch: its expression text, its name and an optional target stage id.
 */
using System.Linq.Expressions;

using Helpers;

using static Helpers.XmlHelper;

namespace BluePrismCnv.Business.BluePrism.Models;

public record XChoice(string Expression, string Name, Guid? OnTrueId);
