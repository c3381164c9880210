/*
 * Hooks editor enhancements into code document views via MEF. Three adornment layers are declared
 * by name and z-order. Each new view is examined once, at creation if it is already visible or
 * otherwise on its first aggregate focus. A view whose buffer content type is a supported language
 * is passed to a ClassificationViewManagerRegistry together with the imported editor services and
 * a FlagSet built from Settings.Default. Examined views stay in a shared list until they close,
 * and option-change events rebuild the FlagSet and send it to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Classification;
using Microsoft.VisualStudio.Text.Tagging;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.VisualStudio.Text.Outlining;
using Microsoft.VisualStudio.Utilities;
using SyvoRix.CodeSMART.Features.EVE;


  [Export( typeof( IWpfTextViewCreationListener ) )]
  [ContentType( "code" )]
  [TextViewRole( PredefinedTextViewRoles.Document )]
  internal sealed class EditorAdornmentsListener : IWpfTextViewCreationListener
	{
	/// <summary>
	/// Ordered above the text and below the caret, so whatever is drawn here covers code but not
	/// the caret; the editor finds the layer by its Name.
	/// </summary>
	[Export( typeof( AdornmentLayerDefinition ) )]
	[Name( "CS14ElImagesAdornmentLayer" )]
	[Order( Before = "Caret", After = "Text" )]
	public AdornmentLayerDefinition ImagesAdornmentLayer;


	[Export( typeof( AdornmentLayerDefinition ) )]
	[Name( "CS14EobDetailsAdornmentLayer" )] // this is the layer where we paint end-of-body member details
	[Order( Before = "Caret", After = "Text" )]
	public AdornmentLayerDefinition EobDetailsAdornmentLayer;


	/// <summary>
	/// Ordered under the text and above the selection highlight, so anything painted here appears
	/// behind the code characters.
	/// </summary>
	[Export( typeof( AdornmentLayerDefinition ) )]
	[Name( "CS14BlockEnhancerAdornmentLayer" )]
	[Order( Before = "Text", After = "SelectionAndProvisionHighlight" )]
	public AdornmentLayerDefinition BlockEnhancerAdornmentLayer;

	[Import]
	IClassificationFormatMapService _classificationFormatMapService = null; // Set via MEF
	[Import]
	IClassificationTypeRegistryService _classificationTypeRegistryService = null; // Set via MEF
	[Import]
	IEditorOperationsFactoryService _editorOperationsFactoryService = null; // Set via MEF
	[Import]
	IOutliningManagerService _outliningManagerService = null; // Set via MEF
	ClassificationViewManagerRegistry _taggerProxy;
	List<object> _localGotFocusChecked;
	FlagSet _settings;

	public EditorAdornmentsListener()
	  {
	  try
		{
		_localGotFocusChecked = new List<object>();
		_taggerProxy = new ClassificationViewManagerRegistry();

		PackageServices.GetPackage().VsOptionsChanged += new EventHandler( package_VsOptionsChanged );
		PackageServices.GetPackage().CsOptionsChanged += new EventHandler( General_GeneralOptionsChanged );

		_settings = CreateFromDefault();
		}
	  catch (Exception e)
		{
		DebugLog.LogException(e);
		}
	  }


	void IWpfTextViewCreationListener.TextViewCreated( IWpfTextView wpfTextView )
	  {
	  try
		{
		// A view already on screen is examined at once; otherwise the check waits until the view
		// first gains focus, and the view itself arrives as the sender.
		if ( wpfTextView.VisualElement.IsVisible )
		  {
		  GotFocus_TextView( wpfTextView, null );
		  }
		else
		  {
		  wpfTextView.GotAggregateFocus += new EventHandler( GotFocus_TextView );
		  }
		}
	  catch ( Exception e )
		{
		DebugLog.LogException( e );
		}
	  }


	void GotFocus_TextView( object sender, EventArgs e )
	  {
	  // The list keeps every sender, including rejected ones, so each view is examined at most
	  // once and is removed when the view closes.
	  if ( _localGotFocusChecked.Contains( sender ) )
		{
		return;
		}

	  _localGotFocusChecked.Add( sender ); // one check per TextView

	  IWpfTextView itv = sender as IWpfTextView;
	  if ( itv == null )
		{
		return; // definitely not a valid, recognized content type or graphical edit window
		}

	  // Hooked before the content-type test so that rejected views also leave the list and drop
	  // the focus handler when they close.
	  itv.Closed += new EventHandler( Closed_TextView );

	  string contentType = string.Empty;
	  try
		{
		// A failed read is logged and leaves the name empty, and that empty name then goes through
		// the same supported-language test.
		contentType = itv.TextBuffer.ContentType.TypeName;
		}
	  catch ( Exception exception )
		{
		DebugLog.LogException( exception );
		}

	  if ( !SupportedLanguages.SupportedLanguageNames.Contains( contentType ) )
		{
		return; // definitely not a valid, recognized content type or graphical edit window
		}


	  try
		{
		// The format cache is seeded only while it has no map service, so the first accepted view
		// fills it and later views skip this step.
		if ( PackageServices.GetFormatCache().GetFormatMapService() == null )
		  {
		  PackageServices.GetFormatCache().SetFormatMapService( _classificationFormatMapService );
		  }

		// The view receives the current _settings object; a later options change replaces that
		// object and passes the new one to NotifyAll.
		_taggerProxy.AddSink( itv, _outliningManagerService, _classificationTypeRegistryService, _editorOperationsFactoryService, _settings );
		}
	  catch ( Exception exception )
		{
		DebugLog.LogException( exception );
		}
	  }

	void Closed_TextView( object sender, EventArgs e )
	  {
	  _localGotFocusChecked.Remove( sender );
	  IWpfTextView itv = sender as IWpfTextView;
	  if ( itv != null )
		{
		// Both handlers are detached so the closed view keeps no reference back to this listener
		// through them.
		itv.Closed -= new EventHandler( Closed_TextView );
		itv.GotAggregateFocus -= new EventHandler( GotFocus_TextView );
		}
	  }

	/// <summary>
	/// Copies six booleans into Flag1 to Flag6 in the order shown and the opacity percentage into
	/// the level; the options page limits that percentage to the range 20 to 100.
	/// </summary>
	FlagSet CreateFromDefault()
	  {
	  FlagSet settings = new FlagSet();
	  settings.SetFlag1( Settings.Default.EVE_ShowDefinitionKindImages );
	  settings.SetFlag2( Settings.Default.EVE_ShowEobDetails );
	  settings.SetFlag3( Settings.Default.EVE_ShowEobDetails_ForMembers );
	  settings.SetFlag4( Settings.Default.EVE_ShowEobDetails_ForRegions );
	  settings.SetFlag5( Settings.Default.EVE_ShowHotspots );
	  settings.SetFlag6( Settings.Default.EVE_BranchLinesEnabled );
	  settings.SetLevel( Settings.Default.EVE_EobOpacity );

	  return settings;
	  }

	void package_VsOptionsChanged(object sender, EventArgs e)
	  {
	  try
		{
		Settings_Changed();
		}
	  catch (Exception ex)
		{
		DebugLog.LogException(ex);
		}
	  }

	void General_GeneralOptionsChanged(object sender, EventArgs e)
	  {
	  try
		{
		Settings_Changed();
		}
	  catch (Exception ex)
		{
		DebugLog.LogException(ex);
		}
	  }

	/// <summary>
	/// Builds a fresh FlagSet rather than editing the old one; views added later get it through
	/// AddSink, and views added earlier are reached through NotifyAll.
	/// </summary>
	void Settings_Changed()
	  {
	  _settings = CreateFromDefault();

	  if ( _taggerProxy != null )
		{
		_taggerProxy.NotifyAll( _settings );
		}
	  }
	}
