using System;

/// <summary>
/// Each test starts and ends with the program's folder as it was built.
/// </summary>
public class ProgramTest : IDisposable {
	public ProgramTest() {
		ProgramRun.Clean();
	}
	public void Dispose() {
		ProgramRun.Clean();
	}
}
