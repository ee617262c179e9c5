namespace Brimera.ApplicationObjects
{
    /// <summary>
    /// Rôle de la machine. Sérialisé en int (TouchApplication.MachineRoleValue) : None vaut 0.
    /// </summary>
    public enum EMachineRole
    {
        None = 0,
        BackOffice = 1,
        Z = 2
    }
}
