using System.Reflection;

// 在线升级按“主版本-1.次版本-1”显示并比较此版本（UpdateForm.IsUpdate）
[assembly: AssemblyVersion("2.1.0.0")]
