/*
 * Holds two fixed GUID values as shared read-only static fields.
 */
using System;

internal static class ViewGuids
{
    public static readonly Guid FirstGuid = new Guid("7678ac6d-a98d-48e2-b1eb-66bd053d9278");
    public static readonly Guid SecondGuid = new Guid("8C40265E-9FDB-4f54-A0FD-EBB72B7D0476");
}
