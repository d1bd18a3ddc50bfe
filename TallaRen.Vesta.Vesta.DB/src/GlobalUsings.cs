global using System.Collections.ObjectModel;
global using TallaRen.Vesta.Common.Enums;
global using TallaRen.Vesta.Common.Interfaces;
global using TallaRen.Vesta.Vesta.DB.Entities;
global using TallaRen.Vesta.Vesta.DB.Entities.Base;
global using TallaRen.Vesta.Vesta.DB.Entities.Devices;
global using DevExpress.XtraEditors.DXErrorProvider;
