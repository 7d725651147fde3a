// Placeholder: the engine stand-in makes a Shader from any .shader file.
