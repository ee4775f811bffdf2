// Stand-in for System.Windows.Interactivity, which is not served here; it is not the real library.
// Nothing in this repo uses its types: the SOLIDWORKS add-in only loads the file
// System.Windows.Interactivity.dll from its own folder when it connects
// (AddInContext.LoadAssemblies), so this project exists to build an assembly of that name.
