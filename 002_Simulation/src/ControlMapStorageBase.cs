internal interface ControlMapStorageBase
{
    void Save();

    void Load();

    bool Exists();

    void DeleteFile();
}
