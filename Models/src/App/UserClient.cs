/*
 * Describes a client account with identity strings, feature flags that are each paired with an end
 * date, device binding counters and a role.
 */
using Models.Enums;
using System;

namespace Models.App
{
    public class UserClient
    {
        public Guid ClientGuid { get; set; }
        public string ClientName { get; set; } = null!;
        public string ClientCountry { get; set; } = null!;
        public string ClientSenderId { get; set; } = null!;
        //Device 授権信息
        public bool CashRegister { get; set; }
        public DateTime CashRegisterEndDate { get; set; }
        public bool VipApi { get; set; }
        public DateTime VipEndDate { get; set; }
        public bool ArchievApi { get; set; }
        public DateTime ArchievEndDate { get; set; }
        public bool SkladApi { get; set; }
        public DateTime SkladEndDate { get; set; }
        /// <summary>
        /// A new client allows one binding and has none used, and BindedDeviceName starts empty
        /// rather than null.
        /// </summary>
        public int AllowBindings { get; set; } = 1;
        public int BindedCount { get; set; } = 0;
        public string BindedDeviceName { get; set; } = string.Empty;
        /// <summary>
        /// 角色，0 为零售商
        /// 1 为供应商
        /// </summary>
        public AppUserRole Role { get; set; } = AppUserRole.Retailer; //默认为零售
    }
}
