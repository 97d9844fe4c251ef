using System.Windows;

// Výchozí šablony ovládacích prvků jsou v Themes/Generic.xaml tohoto sestavení
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
