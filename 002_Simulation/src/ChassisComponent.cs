using Svelto.ECS;

internal interface ChassisComponent
{
    DispatcherOnChange<bool> __nbe127533fcfa31a424803142();
    void __n20ffb7b6d6c5421c077f8e3f(bool value);
}
