internal interface ajv
{
}
