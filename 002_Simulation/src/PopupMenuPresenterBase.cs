global using PopupMenuPresenterBase = PopupMenuBase;
