using System.Windows;

// Theme-specific resources: none; generic resources (Themes/Generic.xaml): this assembly.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
