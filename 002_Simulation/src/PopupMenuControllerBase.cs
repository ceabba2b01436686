global using PopupMenuControllerBase = PopupMenuBase;
