using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using BluePrismCnv.Business.BluePrism.Models;
using SherpaCore.Models;

using Newtonsoft.Json;

using Helpers;

namespace BluePrismCnv.Business;

/// <summary>
/// Описывает инфу о библиотеке
/// </summary>
public class ObjectsLib
  : LObjectInfo.IFriendForObjectsLib
{
  public ObjectsLib(in string libraryFolder)
  {
    LibraryFolder = Path.GetFullPath(libraryFolder);
  }

  public ObjectsLib()
  {
    LibraryFolder = string.Empty;
  }

  /// <summary>
  /// Загружает библиотеку
  /// </summary>
  /// <param name="libraryFolder"></param>
  /// <param name="isCleanObjFilesFunc">это для GUI, чтобы очищать хэши, которые отдельно сохраняются</param>
  /// <returns></returns>
  public static async Task<ObjectsLib> LoadAsync(
                     string libraryFolder
                  ,  Func<string, Task<bool>>? isCleanObjFilesFunc)
  {
    var lib = new ObjectsLib(in libraryFolder);
    // Prefix length used to turn a folder path into a path relative to the parent of the library
    // folder before passing it to isCleanObjFilesFunc; with no parent, the whole path is passed.
    var libFolderLength = Path.GetDirectoryName(libraryFolder)?.Length ?? 0;

    var objFolders = Directory.EnumerateDirectories(
      libraryFolder, "",
      SearchOption.TopDirectoryOnly);
    foreach (var objFolder in objFolders)
    {
      // Backup folders are neither loaded nor cleaned, whatever the callback says.
      if (Path.GetFileName(objFolder)?.ToLower() == ".backup")
        continue;

      // The vbo folder is never an object itself; its subfolders are examined one level down and
      // then the outer loop moves on.
      if (Path.GetFileName(objFolder) == VboSubFolder)
      {
        // это папка vbo
        var vboFolders = Directory.EnumerateDirectories(
          objFolder, "",
          SearchOption.TopDirectoryOnly);
        foreach (var vboFolder in vboFolders)
        {
          // A folder that fails the object test is kept only when a callback exists and returns
          // false; with a null callback it is always cleaned.
          if (isObjFolder(vboFolder)
                || isCleanObjFilesFunc is not null
                     && !await isCleanObjFilesFunc(vboFolder.Substring(libFolderLength)))
          {
            // это папка vbo-объекта, либо очищать её запрещено
            lib._addUniqueObject(createObjectInfo(in lib, vboFolder, isVbo:true));
          }
          else
          {
            FileHelper.CleanFolder(vboFolder);
          }
        }

        continue;
      }

      if (isObjFolder(objFolder)
            || isCleanObjFilesFunc is not null
                 && !await isCleanObjFilesFunc(objFolder.Substring(libFolderLength)))
      {
        // это папка обычного объекта, либо очищать её запрещено
        lib._addUniqueObject(createObjectInfo(in lib, objFolder, isVbo:false));
      }
      else
      {
        FileHelper.CleanFolder(objFolder);
      }
    }

    // разрешение зависимостей

    foreach (var objInfo in lib.Objects)
    {
      // The project file of an object lies beside its folder, as isObjFolder expects it.
      var sherpas = Directory.EnumerateFiles(Path.GetDirectoryName(objInfo.FolderPath)!, objInfo.Name + ".sherpa",
                            SearchOption.TopDirectoryOnly);

      if (sherpas.Count() > 0)
      {
        // At most one project file is expected per object folder.
        Should.True(() => sherpas.Count() == 1);

        var sherpaText = File.ReadAllText(sherpas.First()!);
        var sherpaProject = JsonConvert.DeserializeObject<SherpaProject>(sherpaText);

        // Only the first top-level folder of the project is read; the subfolders of the object's
        // own folder are the dependencies. A VBO's project wraps that folder in an unnamed root.
        if (sherpaProject!.Folders.Count() > 0)
        {
          foreach (var folder in (objInfo.IsVbo ? sherpaProject.Folders.First()!.Folders.First() : sherpaProject.Folders.First()!).Folders)
          {
            LObjectInfo? dependenceObj = lib.Objects.FirstOrDefault(o => o.Name == folder.RelativePath);
            if (dependenceObj is null)
            {
              // почему-то ссылки в зависимый VBO-объектах ведут не в папку (vbo), а непонятно куда
              string folderPath;
              // A dependency counts as vbo only when every link path contains the vbo folder name;
              // an empty link list also counts as vbo.
              var isVbo = folder.Links.All(l => l.AbsolutePath.Contains(VboSubFolder));
              if (isVbo)
                folderPath = Path.Combine(libraryFolder, VboSubFolder, folder.RelativePath);
              else
              {
                // For ordinary dependencies the folder comes from the first link, and all other
                // links must lie under it.
                folderPath = Path.GetDirectoryName(folder.Links.First().AbsolutePath)!;
                Should.True(() => folder.Links.All(l => l.AbsolutePath.StartsWith(folderPath)));
              }

              // Created with isNew true and never added to Objects, so later lookups by name
              // will not find it.
              dependenceObj = LObjectInfo.IFriendForObjectsLib.create(in lib, in folderPath, isNew:true, in isVbo);
              foreach (var link in folder.Links)
                dependenceObj.AddPage(new LPageInfo(link.AbsolutePath));
            }

            objInfo.AddDependence(dependenceObj);
          }
        }
      }
    }

    return lib;
  }

  public string LibraryFolder { get; }
  public string VboFolder => Path.Combine(LibraryFolder, VboSubFolder);

  /// <summary> папка для vbo-объектов </summary>
  public const string VboSubFolder = "(vbo)";

  public IEnumerable<LObjectInfo> Objects => _Objects;
  readonly HashSet<LObjectInfo> _Objects = [];

  /// <summary> регистрирует новый объект библиотеки </summary>
  public LObjectInfo AddObject(in string folderPath, in bool isNew, in bool isVbo)
  {
    var objInfo = LObjectInfo.IFriendForObjectsLib.create(this, in folderPath, in isNew, in isVbo);
    _addUniqueObject(objInfo);
    return objInfo;
  }

  private void _addUniqueObject(LObjectInfo objectInfo)
  {
    // Two objects with the same folder path would break name and path lookups.
    var obj = _Objects.FirstOrDefault(o => o.FolderPath == objectInfo.FolderPath);
    Should.True(() => obj == null);
    _Objects.Add(objectInfo);
  }

  /// <summary> функция вычисляет в папке признаки объекта </summary>
  internal static bool isObjFolder(in string objFolder)
  {
    // An object folder needs a sibling file named folder + ".sherpa" and at least one process file
    // inside.
    return File.Exists(objFolder + ".sherpa")
      && Directory.GetFiles(objFolder, "*.process").Count() > 0;
  }

  /// <summary> создает объект, а потом добавляет в него страницы </summary>
  internal static LObjectInfo createObjectInfo(in ObjectsLib lib, in string dir, in bool isVbo)
  {
    var objectName = Path.GetFileName(dir);
    var objInfo = LObjectInfo.IFriendForObjectsLib.create(in lib, in dir, isNew:false, in isVbo);
    // Union drops duplicate paths, so a page file is added once.
    var pageFiles = Directory.EnumerateFiles(dir, "*.process", SearchOption.TopDirectoryOnly)
                                  .Union(Directory.EnumerateFiles(dir, "*.dll", SearchOption.TopDirectoryOnly));
    foreach (var pageFilePath in pageFiles)
    {
      var pageInfo = new LPageInfo(in pageFilePath);
      objInfo.AddPage(in pageInfo);
    }

    return objInfo;
  }

  /// <summary> Вернуть true, если объект по пути objFolderPath только "обычный",
  /// но не vbo и не библиотека
  /// </summary>
  public bool IsContainObjectByFolderPath(string objectFolderPath)
  {
    // Paths are compared after normalisation, matching the full path stored for each object.
    string normalizedFolderPath = Path.GetFullPath(objectFolderPath);
    return Objects.Any(o => o.FolderPath == normalizedFolderPath);
  }

  public LObjectInfo? SearchObjectByName(string objName) => Objects.FirstOrDefault(o => o.Name == objName);

  public bool IsContainPageByFilePath(string pageFilePath) => Objects.Any(o => o.IsContainPageByFilePath(in pageFilePath));

  public void PresetIsUsedForXProcess(in XProcess xProcess, bool forVboOnly = false)
  {
    // ToDictionary throws when two objects share a name.
    var objDic = Objects.Where(o => !forVboOnly || o.IsVbo)
                        .ToDictionary(o => o.Name, o => o); 

    var xActions = xProcess.SubsheetsDic.Values.SelectMany(s => s.Stages)
                            .Where(s =>
                                        {
                                          if (s is not XAction xa)
                                            return false;
                                          // Actions whose object is not in the library, or not vbo
                                          // when forVboOnly is set, are skipped.
                                          return objDic.ContainsKey(xa.Resource.Object);
                                        });
    foreach (XAction xAction in xActions)
    {
      var obj = objDic[xAction.Resource.Object];
      LObjectInfo.IFriendForObjectsLib.used(in obj);
    }
  }
}
