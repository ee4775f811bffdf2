/*
 * Event payload carrying the names of loaded files; the list passed in is stored by reference.
 */
using GraphQLCodeGen.Types;
using System;
using System.Collections.Generic;

namespace PLM_CAD.Core.Models.Pdm
{
    public class FilesLoadedEventArgs : EventArgs
    {
        public FilesLoadedEventArgs(List<string> fileNames)
        {
            FileNames = fileNames;
        }
        public List<string> FileNames { get; set; }
    }
}
