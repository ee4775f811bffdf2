// Stand-in for the CAD program's interop assemblies (namespace SolidWorks.Interop.sldworks), not the
// real library: the host's notifications, each with the shape of the add-in's handler for it (the
// handlers return 0). The stand-in raises them as its state changes: see SldWorks, ModelDoc2,
// Feature, Component2, Configuration and CustomPropertyManager.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>
    /// Declares the host application's notification delegates, and events of those types on
    /// SldWorks, PartDoc, AssemblyDoc and DrawingDoc, so that an add-in can attach its handlers to
    /// them. Each delegate returns an int. The arguments are such things as a file name, a
    /// configuration or property name, an entity type or a suppression state, and the
    /// suppression-state delegates take the configuration names by ref. Part and assembly documents
    /// share most notifications; assembly documents add item, component configuration and component
    /// state changes, and drawing documents have only the custom-property, save, storage and
    /// destroy ones. These declarations hold no logic: a handler runs only when some code raises
    /// its event.
    /// </summary>
    public delegate int DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler();
    public delegate int DSldWorksEvents_FileOpenPreNotifyEventHandler(string FileName);
    public delegate int DSldWorksEvents_FileOpenPostNotifyEventHandler(string FileName);
    public delegate int DSldWorksEvents_FileNewNotify2EventHandler(object NewDoc, int DocType, string TemplateName);
    public delegate int DSldWorksEvents_FileCloseNotifyEventHandler(string FileName, int reason);

    public partial class SldWorks
    {
        public event DSldWorksEvents_ActiveModelDocChangeNotifyEventHandler ActiveModelDocChangeNotify;
        public event DSldWorksEvents_FileOpenPreNotifyEventHandler FileOpenPreNotify;
        public event DSldWorksEvents_FileOpenPostNotifyEventHandler FileOpenPostNotify;
        public event DSldWorksEvents_FileNewNotify2EventHandler FileNewNotify2;
        public event DSldWorksEvents_FileCloseNotifyEventHandler FileCloseNotify;
    }

    public delegate int DPartDocEvents_ActiveConfigurationChangedPostNotifyEventHandler();
    public delegate int DPartDocEvents_ConfigurationChangeNotifyEventHandler(string ConfigurationName, object Object, int ObjectType, int changeType);
    public delegate int DPartDocEvents_SuppressionStateChangeNotifyEventHandler(Feature Feature, int NewSuppressionState, int PreviousSuppressionState, int ConfigurationOption, ref object ConfigurationNames);
    public delegate int DPartDocEvents_AddCustomPropertyNotifyEventHandler(string propName, string Configuration, string Value, int valueType);
    public delegate int DPartDocEvents_ChangeCustomPropertyNotifyEventHandler(string propName, string Configuration, string oldValue, string NewValue, int valueType);
    public delegate int DPartDocEvents_DeleteCustomPropertyNotifyEventHandler(string propName, string Configuration, string Value, int valueType);
    public delegate int DPartDocEvents_ClearSelectionsNotifyEventHandler();
    public delegate int DPartDocEvents_UserSelectionPostNotifyEventHandler();
    public delegate int DPartDocEvents_DeleteItemNotifyEventHandler(int EntityType, string itemName);
    public delegate int DPartDocEvents_RenameItemNotifyEventHandler(int EntityType, string oldName, string NewName);
    public delegate int DPartDocEvents_FileSaveNotifyEventHandler(string FileName);
    public delegate int DPartDocEvents_FileSavePostNotifyEventHandler(int saveType, string FileName);
    public delegate int DPartDocEvents_SaveToStorageNotifyEventHandler();
    public delegate int DPartDocEvents_LoadFromStorageNotifyEventHandler();
    public delegate int DPartDocEvents_DestroyNotify2EventHandler(int DestroyType);

    public partial class PartDoc
    {
        public event DPartDocEvents_ActiveConfigurationChangedPostNotifyEventHandler ActiveConfigurationChangedPostNotify;
        public event DPartDocEvents_ConfigurationChangeNotifyEventHandler ConfigurationChangeNotify;
        public event DPartDocEvents_SuppressionStateChangeNotifyEventHandler SuppressionStateChangeNotify;
        public event DPartDocEvents_AddCustomPropertyNotifyEventHandler AddCustomPropertyNotify;
        public event DPartDocEvents_ChangeCustomPropertyNotifyEventHandler ChangeCustomPropertyNotify;
        public event DPartDocEvents_DeleteCustomPropertyNotifyEventHandler DeleteCustomPropertyNotify;
        public event DPartDocEvents_ClearSelectionsNotifyEventHandler ClearSelectionsNotify;
        public event DPartDocEvents_UserSelectionPostNotifyEventHandler UserSelectionPostNotify;
        public event DPartDocEvents_DeleteItemNotifyEventHandler DeleteItemNotify;
        public event DPartDocEvents_RenameItemNotifyEventHandler RenameItemNotify;
        public event DPartDocEvents_FileSaveNotifyEventHandler FileSaveNotify;
        public event DPartDocEvents_FileSavePostNotifyEventHandler FileSavePostNotify;
        public event DPartDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;
        public event DPartDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;
        public event DPartDocEvents_DestroyNotify2EventHandler DestroyNotify2;
    }

    public delegate int DAssemblyDocEvents_ActiveConfigurationChangedPostNotifyEventHandler();
    public delegate int DAssemblyDocEvents_ConfigurationChangeNotifyEventHandler(string ConfigurationName, object Object, int ObjectType, int changeType);
    public delegate int DAssemblyDocEvents_SuppressionStateChangeNotifyEventHandler(Feature Feature, int NewSuppressionState, int PreviousSuppressionState, int ConfigurationOption, ref object ConfigurationNames);
    public delegate int DAssemblyDocEvents_AddCustomPropertyNotifyEventHandler(string propName, string Configuration, string Value, int valueType);
    public delegate int DAssemblyDocEvents_ChangeCustomPropertyNotifyEventHandler(string propName, string Configuration, string oldValue, string NewValue, int valueType);
    public delegate int DAssemblyDocEvents_DeleteCustomPropertyNotifyEventHandler(string propName, string Configuration, string Value, int valueType);
    public delegate int DAssemblyDocEvents_ClearSelectionsNotifyEventHandler();
    public delegate int DAssemblyDocEvents_UserSelectionPostNotifyEventHandler();
    public delegate int DAssemblyDocEvents_DeleteItemNotifyEventHandler(int EntityType, string itemName);
    public delegate int DAssemblyDocEvents_RenameItemNotifyEventHandler(int EntityType, string oldName, string NewName);
    public delegate int DAssemblyDocEvents_FileSaveNotifyEventHandler(string FileName);
    public delegate int DAssemblyDocEvents_FileSavePostNotifyEventHandler(int saveType, string FileName);
    public delegate int DAssemblyDocEvents_SaveToStorageNotifyEventHandler();
    public delegate int DAssemblyDocEvents_LoadFromStorageNotifyEventHandler();
    public delegate int DAssemblyDocEvents_DestroyNotify2EventHandler(int DestroyType);
    public delegate int DAssemblyDocEvents_AddItemNotifyEventHandler(int EntityType, string itemName);
    public delegate int DAssemblyDocEvents_ComponentConfigurationChangeNotifyEventHandler(string componentName, string oldConfigurationName, string newConfigurationName);
    public delegate int DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler(object componentModel, string CompName, short oldCompState, short newCompState);

    public partial class AssemblyDoc
    {
        public event DAssemblyDocEvents_ActiveConfigurationChangedPostNotifyEventHandler ActiveConfigurationChangedPostNotify;
        public event DAssemblyDocEvents_ConfigurationChangeNotifyEventHandler ConfigurationChangeNotify;
        public event DAssemblyDocEvents_SuppressionStateChangeNotifyEventHandler SuppressionStateChangeNotify;
        public event DAssemblyDocEvents_AddCustomPropertyNotifyEventHandler AddCustomPropertyNotify;
        public event DAssemblyDocEvents_ChangeCustomPropertyNotifyEventHandler ChangeCustomPropertyNotify;
        public event DAssemblyDocEvents_DeleteCustomPropertyNotifyEventHandler DeleteCustomPropertyNotify;
        public event DAssemblyDocEvents_ClearSelectionsNotifyEventHandler ClearSelectionsNotify;
        public event DAssemblyDocEvents_UserSelectionPostNotifyEventHandler UserSelectionPostNotify;
        public event DAssemblyDocEvents_DeleteItemNotifyEventHandler DeleteItemNotify;
        public event DAssemblyDocEvents_RenameItemNotifyEventHandler RenameItemNotify;
        public event DAssemblyDocEvents_FileSaveNotifyEventHandler FileSaveNotify;
        public event DAssemblyDocEvents_FileSavePostNotifyEventHandler FileSavePostNotify;
        public event DAssemblyDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;
        public event DAssemblyDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;
        public event DAssemblyDocEvents_DestroyNotify2EventHandler DestroyNotify2;
        public event DAssemblyDocEvents_AddItemNotifyEventHandler AddItemNotify;
        public event DAssemblyDocEvents_ComponentConfigurationChangeNotifyEventHandler ComponentConfigurationChangeNotify;
        public event DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler ComponentStateChangeNotify2;
    }

    public delegate int DDrawingDocEvents_AddCustomPropertyNotifyEventHandler(string propName, string Configuration, string Value, int valueType);
    public delegate int DDrawingDocEvents_ChangeCustomPropertyNotifyEventHandler(string propName, string Configuration, string oldValue, string NewValue, int valueType);
    public delegate int DDrawingDocEvents_DeleteCustomPropertyNotifyEventHandler(string propName, string Configuration, string Value, int valueType);
    public delegate int DDrawingDocEvents_FileSaveNotifyEventHandler(string FileName);
    public delegate int DDrawingDocEvents_FileSavePostNotifyEventHandler(int saveType, string FileName);
    public delegate int DDrawingDocEvents_SaveToStorageNotifyEventHandler();
    public delegate int DDrawingDocEvents_LoadFromStorageNotifyEventHandler();
    public delegate int DDrawingDocEvents_DestroyNotify2EventHandler(int DestroyType);

    public partial class DrawingDoc
    {
        public event DDrawingDocEvents_AddCustomPropertyNotifyEventHandler AddCustomPropertyNotify;
        public event DDrawingDocEvents_ChangeCustomPropertyNotifyEventHandler ChangeCustomPropertyNotify;
        public event DDrawingDocEvents_DeleteCustomPropertyNotifyEventHandler DeleteCustomPropertyNotify;
        public event DDrawingDocEvents_FileSaveNotifyEventHandler FileSaveNotify;
        public event DDrawingDocEvents_FileSavePostNotifyEventHandler FileSavePostNotify;
        public event DDrawingDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;
        public event DDrawingDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;
        public event DDrawingDocEvents_DestroyNotify2EventHandler DestroyNotify2;
    }
}
