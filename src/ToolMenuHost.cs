/*
 * Builds a menu host by storing the name, settings and icon, running the overridable Initialize,
 * and registering every command from GetCommands with the command service.
 */
using System.Collections.Generic;
using System.Configuration;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;

internal partial class ToolMenuHost {
    [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public ToolMenuHost(string name, ApplicationSettingsBase settings, string iconResource = null) {
        this.menuCommands = new List<OleCommandBase>();
        Assign(name);
        Assign(settings);
        AssignIcon(iconResource);
        // Initialize runs before GetCommands and before derived constructor bodies.
        this.Initialize                   (); //virtual method                
        foreach (var tool in GetCommands()) //virtual method
            PackageServices.GetCommandService().AddCommand(tool);
        entries = new List<FeatureGroup>();
    }
}
