internal interface ti
{
    int buffMaxStacks { get; set; }
    float buffDamagePerStack { get; set; }
    float buffStackExpireTime { get; set; }
}
