/*
 * Carries a single import action value and has no behavior of its own.
 */
using System;

namespace Brimera.Objects
{
    public class ImportProductConfigOption
    {
       public EImportProductConfigAction Action;
    }
}
