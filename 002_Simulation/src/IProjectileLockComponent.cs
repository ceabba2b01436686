internal interface IProjectileLockComponent
{
    int __n0b3ad70d151569509e2ee32a();
    int __n611c9cca75c8745016ea7e71();
    Byte3 __n0efdccf839069213c1581cd4();
    bool __n850434d49b130c26aec02d75();
    void __n001879e01fe97239019b2c38(bool isLocked);
}
